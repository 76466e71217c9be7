/*
 * Lower-level Graph calls that take the access token explicitly on each request, unlike IFacebook,
 * and always a CancellationToken. Session checks also take the app id. PostActivity is the one
 * call without an access token. FacebookApiExtensions.CheckRemotePermission builds on
 * GetCurrentPermissions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Facebook.Common.Model;

namespace Facebook.Common
{
    public interface IFacebookApi
    {
        Task<FacebookUser> GetMe(string accessToken, string[] userFields, CancellationToken token);
        Task<IEnumerable<string>> GetCurrentPermissions(string accessToken, CancellationToken token);

        Task<IEnumerable<FacebookFriend>> GetFriends(string accessToken, CancellationToken token);
        Task<IEnumerable<FacebookFriend>> GetInvitableFriends(string accessToken, IEnumerable<string> excludedIds, CancellationToken token);

        Task<T> PostActivity<T>(string appId, Dictionary<string, string> parameters, CancellationToken token);

        Task<string> PostPictureToStaging(string accessToken, Stream imageStream, CancellationToken token);

        Task<bool> IsSessionValid(string accessToken, string appId, CancellationToken token);
        Task<DateTime> GetTokenExpirationTime(string accessToken, string appId, CancellationToken token);
    }
}
