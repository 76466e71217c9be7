/*
 * Presents an ILimitedFacebook as a full IFacebook, so code written against the full interface can
 * run on a limited client. A few members map onto limited calls and are forwarded in both modes.
 * Every other member first calls ThrowInStrictMode. When _strictMod is set, that call throws
 * NotSupportedInLimitedModeException. Otherwise the member falls through to a neutral result: an
 * empty collection, false, default(T), null or an already-completed task. The flag is fixed at
 * construction, so one instance behaves the same way for its whole lifetime.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using Facebook.Common.Model;
using Facebook.Common.Exceptions;

namespace Facebook.Common
{
    /// <summary>
    /// Wraps IFacebook into LimitedFacebook
    /// </summary>
    public class LimitedFacebookWrapper : IFacebook
    {
        private readonly ILimitedFacebook _facebook;
        /// <summary>
        /// When true, unsupported members throw; when false they return neutral values.
        /// </summary>
        private readonly bool _strictMod;

        /// <summary>
        /// strictMod defaults to true, so a wrapper built with only a client throws on every
        /// unsupported member.
        /// </summary>
        public LimitedFacebookWrapper(ILimitedFacebook facebook, bool strictMod = true)
        {
            _facebook = facebook;
            _strictMod = strictMod;
        }

        public string[] GrantedPermissions
        {
            get
            {
                // Because the check sits in a getter, any read of this property throws in strict
                // mode.
                ThrowInStrictMode(nameof(GrantedPermissions));
                // Reached only when strict mode is off.
                return new string[0];
            }
        }

        /// <summary>
        /// Forwarded unconditionally; strict mode has no effect here.
        /// </summary>
        public string Api => _facebook.Api;

        public DateTime TokenExpirationTime
        {
            get
            {
                ThrowInStrictMode(nameof(TokenExpirationTime));
                // Returns the current time in non-strict mode, so the token always appears to
                // expire now.
                return DateTime.Now;
            }
        }

        /// <summary>
        /// permissions may be null and is passed on as is; the limited client decides how to treat
        /// it.
        /// </summary>
        public Task<FacebookUser> Authenticate(string[] permissions = null, bool ignoreCachedToken = false)
        {
            return _facebook.Authenticate(permissions, ignoreCachedToken);
        }

        /// <summary>
        /// The exception is thrown synchronously from the call rather than returned as a faulted
        /// task, so it surfaces at the call site even if the returned task is never awaited.
        /// </summary>
        public Task<HashSet<string>> RequestNewPermissions(IEnumerable<string> permissions)
        {
            ThrowInStrictMode(nameof(RequestNewPermissions));
            // A new empty set is built on each call, so a caller that modifies the result does not
            // affect later calls.
            return Task.FromResult(new HashSet<string>());
        }

        public Task ReauthorizeDataAccess()
        {
            ThrowInStrictMode(nameof(ReauthorizeDataAccess));
            // FromResult with a throwaway object yields an already-completed Task; its result
            // cannot be seen through the non-generic Task return type.
            return Task.FromResult(new object());
        }

        public bool IsDataAccessExpired()
        {
            ThrowInStrictMode(nameof(IsDataAccessExpired));
            // Reports expired in non-strict mode.
            return true;
        }

        public void UpdateDataProcessingOptions(DataProcessingOptions options)
        {
            _facebook.UpdateDataProcessingOptions(options);
        }

        public Task Logout()
        {
            return _facebook.Logout();
        }

        public Task<FacebookUser> GetMe(string[] userFields = null)
        {
            return _facebook.GetMe(userFields);
        }

        public Task<IEnumerable<FacebookFriend>> GetFriends()
        {
            ThrowInStrictMode(nameof(GetFriends));
            // An empty array rather than null, so callers can enumerate the result without a null
            // check.
            return Task.FromResult<IEnumerable<FacebookFriend>>(new FacebookFriend[0]);
        }

        public Task<IEnumerable<FacebookFriend>> GetInvitableFriends(IEnumerable<string> excludedIds)
        {
            ThrowInStrictMode(nameof(GetInvitableFriends));
            return Task.FromResult<IEnumerable<FacebookFriend>>(new FacebookFriend[0]);
        }

        public Task<IEnumerable<string>> GetCurrentPermissionsAsync()
        {
            ThrowInStrictMode(nameof(GetCurrentPermissionsAsync));
            return Task.FromResult<IEnumerable<string>>(new string[0]);
        }

        public Task<bool> PostToWallViaDialog(string userId, string title, string caption, string description, string imageUrl, string objectUrl, string actionLink)
        {
            ThrowInStrictMode(nameof(PostToWallViaDialog));
            return Task.FromResult(false);
        }

        public Task<string> PostPictureToStaging(System.IO.Stream imageStream)
        {
            ThrowInStrictMode(nameof(PostPictureToStaging));
            return Task.FromResult(string.Empty);
        }

        public Task<bool> PostOgViaDialog(string ogAction, Dictionary<string, string> ogStoryParams, string ogObject)
        {
            // Both PostOgViaDialog overloads report the same name, so the exception message does
            // not tell them apart; SendAppRequest and LogEvent share names the same way.
            ThrowInStrictMode(nameof(PostOgViaDialog));
            return Task.FromResult(false);
        }

        public Task<bool> PostOgViaDialog(string ogAction, string ogUrl, string ogObject)
        {
            ThrowInStrictMode(nameof(PostOgViaDialog));
            return Task.FromResult(false);
        }

        public Task<T> PostActivity<T>(string appId, Dictionary<string, string> parameters)
        {
            // nameof on a generic method gives the bare name, so the message reads "PostActivity"
            // with no type argument.
            ThrowInStrictMode(nameof(PostActivity));
            // default(T) is null for reference types and zero or false for value types, so callers
            // cannot tell this result from a real empty reply.
            return Task.FromResult<T>(default(T));
        }

        public Task<AppRequestResult> SendAppRequest(string title, string message, IEnumerable<string> inviteTokens, string data = null)
        {
            ThrowInStrictMode(nameof(SendAppRequest));
            // Null result in non-strict mode; callers must handle it.
            return Task.FromResult<AppRequestResult>(null);
        }

        public Task<AppRequestResult> SendAppRequest(string title, string message, AppRequestFilter filter, string data = null)
        {
            ThrowInStrictMode(nameof(SendAppRequest));
            return Task.FromResult<AppRequestResult>(null);
        }

        /// <summary>
        /// Event subscriptions are forwarded in both modes and never throw; handlers run only when
        /// the limited client raises the event.
        /// </summary>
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

        public Task<bool> HasPermission(string permission)
        {
            ThrowInStrictMode(nameof(HasPermission));
            return Task.FromResult(false);
        }

        public Task<string> FetchDeferredAppLinkData()
        {
            // Forwarded, since the limited interface offers this call.
            return _facebook.FetchDeferredAppLinkData();
        }

        /// <summary>
        /// In non-strict mode the token is discarded and never reaches the wrapped client.
        /// </summary>
        public Task UpdateToken(string accessToken)
        {
            ThrowInStrictMode(nameof(UpdateToken));
            return Task.FromResult(new object());
        }

        public void LogEvent(string name, IReadOnlyDictionary<string, string> parameters = null)
        {
            // Analytics events are dropped silently in non-strict mode.
            ThrowInStrictMode(nameof(LogEvent));
        }

        /// <summary>
        /// valueToSum and parameters are not used in either mode.
        /// </summary>
        public void LogEvent(string name, double valueToSum, IReadOnlyDictionary<string, string> parameters = null)
        {
            ThrowInStrictMode(nameof(LogEvent));
        }

        public string GetAuthenticatedUserPictureUri(string userId, int width, int height, bool useUserAccessToken = false)
        {
            // useUserAccessToken is ignored.
            return _facebook.GetAuthenticatedUserPictureUri(userId, width, height);
        }

        /// <summary>
        /// Returns normally when strict mode is off; every unsupported member relies on this to
        /// reach its fallback return.
        /// </summary>
        private void ThrowInStrictMode(string methodName)
        {
            if (_strictMod)
            {
                throw new NotSupportedInLimitedModeException(methodName);
            }
        }

        /// <summary>
        /// Thrown for any member not available through the limited interface.
        /// </summary>
        public class NotSupportedInLimitedModeException : FacebookException
        {
            /// <summary>
            /// The message joins the method name and a fixed suffix, for example "GetFriends is not
            /// supported in strict mode".
            /// </summary>
            public NotSupportedInLimitedModeException(string methodName) : base(methodName + " is not supported in strict mode")
            {
            }
        }
    }
}
