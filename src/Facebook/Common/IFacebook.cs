/*
 * Declares the full client contract. It covers login and permission requests, exposed token state,
 * profile and friends reads, sharing dialogs, app requests and event logging. None of its methods
 * take an access token, so an implementation must keep the session itself and expose it through
 * GrantedPermissions and TokenExpirationTime. DialogOpened and DialogClosed are Func<Task> events,
 * so every handler returns a Task.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Facebook.Common.Model;

namespace Facebook.Common
{
    /// <summary>
    /// Used by the SendAppRequest overload that picks recipients by filter rather than by invite
    /// tokens.
    /// </summary>
    public enum AppRequestFilter
    {
        None,
        AppUser,
        AppNonUser
    }

    public interface IFacebook
    {
        string[] GrantedPermissions { get; }

        string Api { get; }

        DateTime TokenExpirationTime { get; }

        Task<FacebookUser> Authenticate(string[] permissions = null, bool ignoreCachedToken = false);
        Task<HashSet<string>> RequestNewPermissions(IEnumerable<string> permissions);
        Task ReauthorizeDataAccess();
        bool IsDataAccessExpired();
        void UpdateDataProcessingOptions(DataProcessingOptions options);
        Task Logout();

        Task<FacebookUser> GetMe(string[] userFields = null);
        Task<IEnumerable<FacebookFriend>> GetFriends();
        /// <summary>
        /// excludedIds lists friend ids to leave out of the result.
        /// </summary>
        Task<IEnumerable<FacebookFriend>> GetInvitableFriends(IEnumerable<string> excludedIds);
        Task<IEnumerable<string>> GetCurrentPermissionsAsync();

        Task<bool> PostToWallViaDialog(string userId, string title, string caption, string description, string imageUrl, string objectUrl, string actionLink);

        Task<string> PostPictureToStaging(Stream imageStream);

        /// <summary>
        /// Both Open Graph dialog overloads are marked Obsolete, so any use is flagged at build
        /// time.
        /// </summary>
        [Obsolete("https://developers.facebook.com/docs/sharing/opengraph/")]
        Task<bool> PostOgViaDialog(string ogAction, Dictionary<string, string> ogStoryParams, string ogObject);

        [Obsolete("https://developers.facebook.com/docs/sharing/opengraph/")]
        Task<bool> PostOgViaDialog(string ogAction, string ogUrl, string ogObject);
        Task<T> PostActivity<T>(string appId, Dictionary<string, string> parameters);
        /// <summary>
        /// Takes explicit invite tokens as recipients, while the next overload leaves recipients to
        /// an AppRequestFilter. In both, data is an optional extra payload.
        /// </summary>
        Task<AppRequestResult> SendAppRequest(string title, string message, IEnumerable<string> inviteTokens, string data = null);
        Task<AppRequestResult> SendAppRequest(string title, string message, AppRequestFilter filter, string data = null);

        event Func<Task> DialogOpened;
        event Func<Task> DialogClosed;

        Task<bool> HasPermission(string permission);

        Task<string> FetchDeferredAppLinkData();
        Task UpdateToken(string accessToken);
        void LogEvent(string name, IReadOnlyDictionary<string, string> parameters = null);
        void LogEvent(string name, double valueToSum, IReadOnlyDictionary<string, string> parameters = null);
        /// <summary>
        /// useUserAccessToken defaults to false, and the ILimitedFacebook version has no such flag.
        /// </summary>
        string GetAuthenticatedUserPictureUri(string userId, int width, int height, bool useUserAccessToken = false);
    }
}
