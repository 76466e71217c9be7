using System;
using System.Threading;
using System.Threading.Tasks;
using AndroidHost;
using Autofac;
using Browser.Ng;
using BrivaRix.Tests.Zalvetia;
using OneConnect.Session;
using Slots.Common.DeviceInfo;
using UserService;
using UserService.Authorization;
using Xunit;
using ZALVETIA.Common.Bootstrapper;

namespace BrivaRix.Tests.Login
{
    /// <summary>
    /// The app launched with a fresh data folder (AppContainerTests.InTheApp); the device's user answers its login
    /// screen.
    /// </summary>
    [Collection(nameof(AppContainerTests))]
    public class LoginTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

        private static T Run<T>(AndroidDevice device, Task<T> task)
        {
            Assert.True(device.RunFrames(() => task.IsCompleted, Wait));
            return task.GetAwaiter().GetResult();
        }

        [Fact]
        public void AFirstLaunchAsksAndItsFacebookButtonLogsInAsTheDevicesFacebookAccountWhichTheLogOutKeeps()
        {
            AppContainerTests.InTheApp((container, device) =>
            {
                Assert.True(LoginPrompt.IsAsking(device.Activity));
                device.Login = "facebook";
                Assert.True(device.RunFrames(() => Lobby.IsShown(device.Activity), Wait));

                var user = Run(device, container.Resolve<IUserServiceFacade>().GetUserInfoAsync(CancellationToken.None));
                Assert.Equal("FACEBOOK", user.credentialType);
                Assert.Equal(nameof(ClientType.ClientTypeBrivaRixAndroidStandaloneSocial),
                    container.Resolve<IAuthorizationContextProvider>().AuthorizationContext.ClientType);

                // The user service deletes no Facebook account: the log out leaves the session and the lobby.
                Assert.Null(Run(device, ((BrivaRixGame) device.Activity.Game).LogoutAsync().ContinueWith(t => t.Exception)));
                Assert.True(container.Resolve<IAuthorizationContextProvider>().IsLoggedIn());
                Assert.True(Lobby.IsShown(device.Activity));
            });
        }

        /// <summary>
        /// The OneConnect button signs in through the sign-in page in its browser dialog, which the session is kept from;
        /// the parts' user service has no OneConnect login, so the screen asks again, and the guest gets to the lobby.
        /// </summary>
        [Fact]
        public void TheOneConnectSignInComesBackToTheLoginScreenWhoseGuestButtonReachesTheLobby()
        {
            AppContainerTests.InTheApp((container, device) =>
            {
                LoginPrompt.Answer(device.Activity, "oneconnect");
                device.Login = "guest";
                Assert.True(device.RunFrames(() => Lobby.IsShown(device.Activity), Wait));

                Assert.NotNull(container.Resolve<ISessionStorage<OneSession>>().TryLoad("OneStorage")?.RefreshToken);
            });
        }

        [Fact]
        public void LoggingOutDeletesTheGuestsAccountAndTheLoginScreenAsksAgain()
        {
            AppContainerTests.InTheApp((container, device) =>
            {
                Assert.True(device.RunFrames(() => Lobby.IsShown(device.Activity), Wait));
                var users = container.Resolve<IUserServiceFacade>();
                var guest = Run(device, users.GetUserInfoAsync(CancellationToken.None)).userId;

                device.Login = null;
                var logout = ((BrivaRixGame) device.Activity.Game).LogoutAsync();
                Assert.True(device.RunFrames(() => LoginPrompt.IsAsking(device.Activity), Wait));
                Assert.False(container.Resolve<IAuthorizationContextProvider>().IsLoggedIn());
                device.Login = "guest";
                Run(device, logout.ContinueWith(t => t.Exception));

                Assert.Null(logout.Exception);
                Assert.NotEqual(guest, Run(device, users.GetUserInfoAsync(CancellationToken.None)).userId);
            });
        }
    }
}
