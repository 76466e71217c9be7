/*
 * Exercises the Android Facebook adapter. AndroidFacebookApi refuses the friends call when no
 * account is signed in. AndroidFacebook behind FacebookFacade signs in, fails a friends call with
 * a no-internet error, logs out and then refuses app requests. AndroidAppEvents records valid
 * event names and rejects a name that starts with a space.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Com.Facebook.Appevents;
using global::Facebook.Common;
using global::Facebook.Common.Exceptions;
using global::Facebook.XA;
using Telrania.Serialization;
using Xunit;
#pragma warning disable 618

namespace BrivaRix.Tests.Facebook
{
    /// <summary>In the app's collection: the Facebook SDK's current token is the process's.</summary>
    [Collection(nameof(Zalvetia.AppContainerTests))]
    public class AndroidFacebookTests
    {
        private readonly Activity _activity = new Activity();
        private readonly AndroidFacebookSettings _settings = new AndroidFacebookSettings(
            new FacebookSettings("app", "ns", "v12.0", TimeSpan.FromSeconds(5), 100, new DataProcessingOptions(new string[0], null, null), "client"));

        [Fact]
        public async Task WithoutAnAccountTheGraphRefusesTheFriendsList()
        {
            var api = new AndroidFacebookApi(_activity, _settings, new JsonDtoFormatter());

            await Assert.ThrowsAsync<FacebookUnauthorizedCallException>(() => api.GetFriends(null, CancellationToken.None));
        }

        [Fact]
        public async Task LoginSignsTheDevicesAccountInAndAfterALogoutAppRequestsAreRefused()
        {
            AndroidFacebook.Initialize(_activity, "app");
            var lifecycle = new Lifecycle();
            var android = new AndroidFacebook(_activity, lifecycle, _settings, new AndroidFacebookApi(_activity, _settings, new JsonDtoFormatter()), new AndroidAppEvents(_activity));
            IFacebook facebook = new FacebookFacade(android);
            var dialogs = 0;
            // Counts DialogClosed raisings; signing in is expected to close exactly one dialog.
            facebook.DialogClosed += () => Task.FromResult(++dialogs);

            var me = await facebook.Authenticate(new[] {"public_profile", "user_friends"});
            // Once signed in, the friends call fails for lack of a network, not for lack of
            // authorization.
            await Assert.ThrowsAsync<FacebookNoInternetException>(() => facebook.GetFriends());
            await facebook.Logout();
            // After Logout, the same adapter refuses an app request as unauthorized.
            await Assert.ThrowsAsync<FacebookUnauthorizedCallException>(() => android.SendAppRequest("Play", "Join me", AppRequestFilter.AppNonUser));

            // The signed-in user's id must equal the device's Android id setting, and the
            // permissions must be the ones asked for.
            Assert.Equal(global::Android.Provider.Settings.Secure.GetString(null, global::Android.Provider.Settings.Secure.AndroidId), me.Id);
            Assert.Equal(new[] {"public_profile", "user_friends"}, me.Permissions);
            Assert.Equal(1, dialogs);
            // Logout leaves no granted permissions behind.
            Assert.Empty(facebook.GrantedPermissions);
            android.Dispose();
        }

        [Fact]
        public void AppEventsAreLoggedUnderValidNamesOnly()
        {
            var events = new AndroidAppEvents(_activity);

            events.LogEvent("level_up", 5, new Dictionary<string, string> {{"level", "5"}});

            // The event name must appear in the SDK logger's list of unsent events.
            Assert.Contains("level_up", AppEventsLogger.Unsent);
            Assert.Throws<ArgumentException>(() => events.LogEvent(" starts_with_space"));
        }

        /// <summary>
        /// Lifecycle events start with empty handlers, so the adapter can subscribe and raise them
        /// without a null check.
        /// </summary>
        private sealed class Lifecycle : IActivityLifecycle
        {
            public event Action Resumed = () => { };
            public event Action<int, Result, global::Android.Content.Intent> Resulted = (a, b, c) => { };
        }
    }
}
