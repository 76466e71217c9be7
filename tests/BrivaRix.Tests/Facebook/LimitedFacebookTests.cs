/*
 * Checks LimitedFacebookWrapper over LimitedFacebookFacade through IFacebook, against an in-memory
 * ILimitedFacebook fake that counts sign-ins and sign-outs, records the requested fields and can
 * fail one GetMe as unauthorized. The tests expect the wrapper to recover from an expired session
 * by signing out and in again, to pass the fields through, and to refuse calls made before
 * authentication as well as calls that limited mode does not offer.
 */
using System;
using System.Threading.Tasks;
using global::Facebook.Common;
using global::Facebook.Common.Exceptions;
using global::Facebook.Common.Model;
using Xunit;

namespace BrivaRix.Tests.Facebook
{
    public class LimitedFacebookTests
    {
        /// <summary>
        /// xUnit builds a new test class instance for each test, so every test starts with a fresh
        /// fake and zero counters.
        /// </summary>
        private readonly LimitedLogin _login = new LimitedLogin();

        [Fact]
        public async Task LimitedLoginSignsInAgainWhenTheSessionExpired()
        {
            IFacebook facebook = new LimitedFacebookWrapper(new LimitedFacebookFacade(_login));

            var user = await facebook.Authenticate();
            _login.SessionExpired = true;
            var me = await facebook.GetMe();

            Assert.Equal("42", user.Id);
            Assert.Equal("42", me.Id);
            // Two sign-ins and one sign-out come from the first Authenticate and then the recovery
            // from the unauthorized GetMe, which still yields user 42.
            Assert.Equal(2, _login.SignIns);
            Assert.Equal(1, _login.SignOuts);
        }

        [Fact]
        public async Task GetMeAsksTheLimitedLoginForTheRequestedFields()
        {
            IFacebook facebook = new LimitedFacebookWrapper(new LimitedFacebookFacade(_login));

            await facebook.Authenticate();
            await facebook.GetMe(new[] {"email"});

            Assert.Equal(new[] {"email"}, _login.Fields);
        }

        [Fact]
        public async Task LimitedLoginRefusesCallsBeforeSignInAndWhatItCannotDo()
        {
            IFacebook facebook = new LimitedFacebookWrapper(new LimitedFacebookFacade(_login));

            // The fake's GetMe does not throw while SessionExpired is false, so this refusal comes
            // from the wrapped layers, not from the login.
            await Assert.ThrowsAsync<FacebookUnauthorizedCallException>(() => facebook.GetMe());
            await facebook.Authenticate();
            await Assert.ThrowsAsync<LimitedFacebookWrapper.NotSupportedInLimitedModeException>(() => facebook.GetFriends());
            await Assert.ThrowsAsync<LimitedFacebookWrapper.NotSupportedInLimitedModeException>(() => facebook.SendAppRequest("t", "m", AppRequestFilter.AppNonUser));
        }

        /// <summary>
        /// A limited sign-in for user 42; GetMe answers unauthorized once after the session expired.
        /// </summary>
        private sealed class LimitedLogin : ILimitedFacebook
        {
            public bool SessionExpired;
            public int SignIns;
            public int SignOuts;
            public string[] Fields;

            public string Api => "v1";
            /// <summary>
            /// Each event starts with a no-op handler, so raising it never meets a null delegate.
            /// </summary>
            public event Func<Task> DialogOpened = () => Task.CompletedTask;
            public event Func<Task> DialogClosed = () => Task.CompletedTask;

            public Task<FacebookUser> Authenticate(string[] permissions = null, bool ignoreCachedToken = false)
            {
                SignIns++;
                return Task.FromResult(new FacebookUser {Id = "42", Name = "Ann"});
            }

            public Task<FacebookUser> GetMe(string[] userFields = null)
            {
                // The fields are recorded before the expiry check, so they are kept even on the
                // call that fails.
                Fields = userFields;
                if (SessionExpired)
                {
                    SessionExpired = false;
                    throw new FacebookUnauthorizedCallException();
                }
                return Task.FromResult(new FacebookUser {Id = "42", Name = "Ann"});
            }

            public Task Logout()
            {
                SignOuts++;
                return Task.CompletedTask;
            }

            public void UpdateDataProcessingOptions(DataProcessingOptions options)
            {
            }

            public Task<string> FetchDeferredAppLinkData() => Task.FromResult(string.Empty);
            public string GetAuthenticatedUserPictureUri(string userId, int width, int height) => null;
        }
    }
}
