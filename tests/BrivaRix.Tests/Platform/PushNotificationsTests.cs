/*
 * Checks platform services inside the running app set up by AppContainerTests: the push
 * notification handler, container resolution of the notification types, and install tracking seen
 * in a host's log output. The first test runs device frames until the handler disables itself and
 * checks that the user is logged in. It then starts the push service and compares its push token
 * with the FCM token from Firebase. Finally it pauses and resumes the activity to show that the
 * handler is enabled only while the activity is paused.
 */
using System;
using System.Text.RegularExpressions;
using Android.App;
using Autofac;
using BrivaRix.Android.Common.Notifications.Remote;
using BrivaRix.Tests.Start;
using BrivaRix.Tests.Zalvetia;
using Com.Appboy;
using Firebase.Iid;
using Slots.Android.Notifications;
using Slots.Common.Notifications.Local;
using Slots.Common.Notifications.Remote;
using Slots.Common.Notifications.Remote.Appboy;
using UserService.Authorization;
using Xunit;
using ZALVETIA.Common.Managers;

namespace BrivaRix.Tests.Platform
{
    /// <summary>
    /// The platform services the app starts: push notifications, local notifications and the install tracking.
    /// </summary>
    [Collection(nameof(AppContainerTests))]
    public class PushNotificationsTests
    {
        [Fact]
        public void ThePushServiceStartsOnceTheUserIsLoggedInAndShowsPushesOnlyWhileTheActivityIsAway()
        {
            AppContainerTests.InTheApp((container, device) =>
            {
                var handler = (AndroidAppboyPushNotificationHandler) Appboy.CustomAppboyNotificationFactory;
                Assert.True(handler.IsEnabled);

                // RunFrames reports whether the condition became true within the time limit, so a
                // timeout fails the assertion instead of hanging.
                Assert.True(device.RunFrames(() => !handler.IsEnabled, TimeSpan.FromSeconds(30)));
                Assert.True(container.Resolve<IAuthorizationContextProvider>().IsLoggedIn());
                var started = container.Resolve<IAppboyPushNotificationService>().Initialize();
                Assert.True(device.RunFrames(() => started.IsCompleted, TimeSpan.FromSeconds(10)) && started.Result);
                Assert.Equal(FirebaseInstanceId.Instance.GetToken(container.Resolve<PushNotificationSettings>().SenderId, "FCM"),
                    Appboy.GetInstance(device.Activity).PushToken);

                var android = new Instrumentation();
                android.CallActivityOnPause(device.Activity);
                Assert.True(handler.IsEnabled);
                android.CallActivityOnResume(device.Activity);
                Assert.False(handler.IsEnabled);
            });
        }

        [Fact]
        public void TheLocalNotificationProcessorAndThePushControllerResolveInTheApp()
        {
            AppContainerTests.InTheApp(container =>
            {
                Assert.IsType<AndroidLocalNotificationProcessor>(container.Resolve<ILocalNotificationProcessor>());
                Assert.NotNull(container.Resolve<PushController>());
            });
        }

        [Fact]
        public void TheLoginTrackingCarriesTheAppsFlyerIdAndThePushServiceHearsTheAppClose()
        {
            var output = StartTests.RunHost(out _, "--timeout", "60");

            // The id the host logs must appear again in the login payload as JSON and in a
            // key=value field.
            var appsFlyerId = Regex.Match(output, "AppsFlyer SDK stand-in, id (\\S+)").Groups[1].Value;
            Assert.NotEqual(string.Empty, appsFlyerId);
            Assert.Contains($"\"appsflyerId\":\"{appsFlyerId}\"", output);
            Assert.Contains($"appsflyer_id={appsFlyerId},", output);
            // The push token is logged before the activity is destroyed, and the handler is
            // enabled again before the application is killed.
            StartTests.AssertInOrder(output,
                "I/Appboy: push token ",
                "destroying the activity",
                "AndroidAppboyPushNotificationHandler: IsEnabled = True",
                "Kill application");
        }
    }
}
