/*
 * Wraps an IFacebook and forwards each member to it, adding the login handling of FacadeBase to
 * most calls. Calls routed through Execute wait on the base semaphore and fail unless Authenticate
 * has succeeded. After an unauthorized error they log out, reauthenticate and retry, and a user
 * change during that relogin throws and blocks later Execute calls until Authenticate succeeds
 * again. Calls through ExecuteRaw are only serialized, while the synchronous members, properties
 * and events go straight to the wrapped object. The three overrides at the end are the hooks
 * FacadeBase uses for login, logout and profile reads.
 */
using System;
using XLog;
using System.IO;
using System.Threading;
using Facebook.Common.Model;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Facebook.Common
{
    public class FacebookFacade : FacadeBase, IFacebook
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("FacebookFacade");
        /// <summary>
        /// Target of every forwarded call, property read and event subscription.
        /// </summary>
        private readonly IFacebook _facebook;
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1);

        public FacebookFacade(IFacebook facebook)
        {
            _facebook = facebook;
        }

        /// <summary>
        /// These properties read the wrapped object directly, with no semaphore or login check.
        /// </summary>
        public string[] GrantedPermissions => _facebook.GrantedPermissions;

        public string Api => _facebook.Api;

        public DateTime TokenExpirationTime => _facebook.TokenExpirationTime;

        public Task ReauthorizeDataAccess()
        {
            // Needs a prior successful login; an unauthorized error triggers relogin and a second
            // attempt.
            return Execute(_facebook.ReauthorizeDataAccess);
        }

        /// <summary>
        /// Synchronous and outside the semaphore, so it can run while an Execute call is in
        /// progress.
        /// </summary>
        public bool IsDataAccessExpired()
        {
            return _facebook.IsDataAccessExpired();
        }

        public void UpdateDataProcessingOptions(DataProcessingOptions options)
        {
            _facebook.UpdateDataProcessingOptions(options);
        }

        /// <summary>
        /// Starts Facebook permission request procedure
        /// </summary>
        /// <param name="permissions">
        /// Permissions to request using <see cref="Permissions"/>
        /// </param>
        /// <exception cref="FacebookRequestCanceledException">
        /// Thrown when user cancel log in request.
        /// </exception>
        /// <returns>
        /// Set of received new permissions
        /// </returns>
        public Task<HashSet<string>> RequestNewPermissions(IEnumerable<string> permissions)
        {
            // If the wrapped call reports unauthorized, the same permissions are requested again
            // after relogin.
            return Execute(() => _facebook.RequestNewPermissions(permissions));
        }

        public Task<FacebookUser> GetMeNoFriends()
        {
            // Calls the hook directly instead of the base GetMe, so the result is not stored as
            // the current user that relogin compares against to detect a user change.
            return Execute(() => GetMeInternal(FacebookUserFields.All));
        }

        /// <summary>
        /// List of user friends. Could be limited by FacebookSettings.FriendsLimit
        /// </summary>
        /// <exception cref="FacebookUnauthorizedCallException">
        /// Thrown when 1. Facebook responded with 401 error. 2. Locale user token expired.
        /// </exception>
        /// <exception cref="FacebookNetworkException"></exception>
        /// <exception cref="FacebookInternalException">Unknown error</exception>
        /// <exception cref="FacebookFailedException">4. Facebook response with error, 5. No connection. </exception>
        /// <exception cref="FacebookRequestCanceledException"></exception>
        /// <returns></returns>
        public Task<IEnumerable<FacebookFriend>> GetFriends()
        {
            return Execute(() => _facebook.GetFriends());
        }

        public Task<IEnumerable<FacebookFriend>> GetInvitableFriends(IEnumerable<string> excludedIds)
        {
            return Execute(() => _facebook.GetInvitableFriends(excludedIds));
        }

        public Task<IEnumerable<string>> GetCurrentPermissionsAsync()
        {
            return Execute(() => _facebook.GetCurrentPermissionsAsync());
        }

        public Task<bool> PostToWallViaDialog(string userId, string title, string caption, string description,
            string imageUrl, string objectUrl, string actionLink)
        {
            // Goes through ExecuteRaw, so it runs without being logged in and is not retried after
            // an unauthorized error, unlike the Open Graph dialogs below.
            return ExecuteRaw(() => _facebook.PostToWallViaDialog(userId, title, caption, description, imageUrl,
                objectUrl, actionLink));
        }

        public Task<string> PostPictureToStaging(Stream imageStream)
        {
            // Stream is consumed by the wrapped call; a seekable stream is rewound to its starting
            // position before each attempt, including a retry after relogin.
            var startPosition = imageStream?.CanSeek == true ? imageStream.Position : 0;
            return Execute(() =>
            {
                // A null or non-seekable stream is passed on unchanged, so a retry gets it
                // wherever the first attempt left it; a seekable stream that started at position
                // 100 is set back to 100 on each attempt.
                if (imageStream?.CanSeek == true)
                {
                    imageStream.Position = startPosition;
                }
                return _facebook.PostPictureToStaging(imageStream);
            });
        }

        public Task<bool> PostOgViaDialog(string ogAction, Dictionary<string, string> ogStoryParams, string ogObject)
        {
            return Execute(() => _facebook.PostOgViaDialog(ogAction, ogStoryParams, ogObject));
        }

        public Task<bool> PostOgViaDialog(string ogAction, string ogUrl, string ogObject)
        {
            return Execute(() => _facebook.PostOgViaDialog(ogAction, ogUrl, ogObject));
        }

        /// <summary>
        /// The result type T is chosen by the caller and passed through to the wrapped call.
        /// </summary>
        public Task<T> PostActivity<T>(string appId, Dictionary<string, string> parameters)
        {
            return Execute(() => _facebook.PostActivity<T>(appId, parameters));
        }

        /// <summary>
        /// Sends app request to friends.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="message">The messsage.</param>
        /// <param name="inviteTokens">The list of invite tokens</param>
        /// <param name="data">Extra data to send in the link we send to friends.</param>
        /// <returns><see cref="AppRequestResult"/> with list of friends' ids</returns>
        public Task<AppRequestResult> SendAppRequest(string title, string message, IEnumerable<string> inviteTokens, string data = null)
        {
            // Invite tokens and optional data reach the wrapped call unchanged; a retry after
            // relogin resends the same request.
            return Execute(() => _facebook.SendAppRequest(title, message, inviteTokens, data));
        }

        public Task<AppRequestResult> SendAppRequest(string title, string message, AppRequestFilter filter, string data = null)
        {
            return Execute(() => _facebook.SendAppRequest(title, message, filter, data));
        }

        public event Func<Task> DialogOpened
        {
            // Handlers are attached to the wrapped object itself, so removing one needs a delegate
            // equal to the one added.
            add { _facebook.DialogOpened += value; }
            remove { _facebook.DialogOpened -= value; }
        }

        public event Func<Task> DialogClosed
        {
            add { _facebook.DialogClosed += value; }
            remove { _facebook.DialogClosed -= value; }
        }

        public Task<bool> HasPermission(string permission)
        {
            return Execute(() => _facebook.HasPermission(permission));
        }

        public Task<string> FetchDeferredAppLinkData()
        {
            // Goes through ExecuteRaw, so it can be called before any login.
            return ExecuteRaw(() => _facebook.FetchDeferredAppLinkData());
        }

        public Task UpdateToken(string accessToken)
        {
            // Serialized only; it leaves the base class login flags unchanged, so Execute calls
            // still need a prior Authenticate.
            return ExecuteRaw(() => _facebook.UpdateToken(accessToken));
        }

        public void LogEvent(string name, IReadOnlyDictionary<string, string> parameters)
        {
            // Event logging is synchronous and bypasses both the semaphore and the login check.
            _facebook.LogEvent(name, parameters);
        }

        public void LogEvent(string name, double valueToSum, IReadOnlyDictionary<string, string> parameters = null)
        {
            _facebook.LogEvent(name, valueToSum, parameters);
        }

        public string GetAuthenticatedUserPictureUri(string userId, int width, int height, bool useUserAccessToken = false)
        {
            return _facebook.GetAuthenticatedUserPictureUri(userId, width, height, useUserAccessToken);
        }

        protected override Task<FacebookUser> GetMeInternal(string[] userFields)
        {
            // Used by the base GetMe, which stores the result as the current user.
            return _facebook.GetMe(userFields);
        }

        protected override Task LogoutInternal()
        {
            return _facebook.Logout();
        }

        protected override Task<FacebookUser> AuthenticateInternal(string[] permissions, bool ignoreCachedToken = false)
        {
            // FacadeBase also calls this during relogin, with null permissions and
            // ignoreCachedToken false.
            return _facebook.Authenticate(permissions, ignoreCachedToken);
        }
    }
}
