/*
 * Adapts an ILimitedFacebook to FacadeBase by overriding the profile, logout and authentication
 * operations, each of which hands back the wrapped client's task unchanged. Of the other members,
 * only FetchDeferredAppLinkData goes through the base class. The rest, including the event
 * accessors, forward straight to the wrapped instance, so this facade stores no handlers or state
 * of its own beyond the client reference.
 */
using System;
using System.Threading.Tasks;
using Facebook.Common.Model;

namespace Facebook.Common
{
    /// <summary>
    /// Serialised, relogin-aware access for the limited interface.
    /// </summary>
    public class LimitedFacebookFacade : FacadeBase, ILimitedFacebook
    {
        /// <summary>
        /// Forwards the wrapped client's value.
        /// </summary>
        public string Api => _facebook.Api;

        /// <summary>
        /// Set once in the constructor and never checked for null, so a null client fails on the
        /// first member that uses it.
        /// </summary>
        private readonly ILimitedFacebook _facebook;

        public LimitedFacebookFacade(ILimitedFacebook facebook)
        {
            _facebook = facebook;
        }

        public void UpdateDataProcessingOptions(DataProcessingOptions options)
        {
            _facebook.UpdateDataProcessingOptions(options);
        }

        public event Func<Task> DialogOpened
        {
            add { _facebook.DialogOpened += value; }
            remove { _facebook.DialogOpened -= value; }
        }

        public event Func<Task> DialogClosed
        {
            add { _facebook.DialogClosed += value; }
            remove { _facebook.DialogClosed -= value; }
        }

        public Task<string> FetchDeferredAppLinkData()
        {
            // Through ExecuteRaw so it works before login.
            return ExecuteRaw(() => _facebook.FetchDeferredAppLinkData());
        }

        public string GetAuthenticatedUserPictureUri(string userId, int width, int height)
        {
            return _facebook.GetAuthenticatedUserPictureUri(userId, width, height);
        }

        /// <summary>
        /// Each override returns the wrapped task as is and adds no error handling of its own.
        /// </summary>
        protected override Task<FacebookUser> GetMeInternal(string[] userFields)
        {
            return _facebook.GetMe(userFields);
        }

        protected override Task LogoutInternal()
        {
            return _facebook.Logout();
        }

        protected override Task<FacebookUser> AuthenticateInternal(string[] permissions, bool ignoreCachedToken = false)
        {
            return _facebook.Authenticate(permissions, ignoreCachedToken);
        }
    }
}
