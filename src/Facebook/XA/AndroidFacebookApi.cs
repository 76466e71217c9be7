/*
 * Implements IFacebookApi for Android on top of the Facebook SDK's GraphRequest class. Each Graph
 * call is built inside a lambda handed to AsyncUtil. AsyncUtil passes in a callback object whose
 * Result task completes when the SDK answers, and the method awaits that task. Requests use the
 * SDK's current access token and take the timeout, API version and page size from the injected
 * settings. Raw JSON replies become DTOs through the injected formatter, and then model objects
 * through ToFriends. GetMe and GetFriends share the paging loop in GetFriendsInternal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telrania.Serialization;
using Android.App;
using Android.Graphics;
using Android.OS;
using Com.Facebook;
using Facebook.Common;
using Facebook.Common.DTO;
using Facebook.Common.Model;
using Facebook.XA.Callbacks;
using Org.Json;
using XLog;
using AccessToken = Com.Facebook.AccessToken;

namespace Facebook.XA
{
    public class AndroidFacebookApi : IFacebookApi
    {
        public AndroidFacebookApi(Activity activity, FacebookSettings settings, IDtoFormatter dtoFormatter)
        {
	        _settings = settings;
	        _dtoFormatter = dtoFormatter;
        }

        public async Task<FacebookUser> GetMe(string accessToken, string[] userFields, CancellationToken token)
        {
            Log.Info("GetMe");
            // The converter also receives FriendsLimit, which shapes the fields string sent with
            // the me request below.
            var joinedUserFields = UserFieldConverter.ConvertToQueryParameter(userFields, _settings.FriendsLimit);
            var response = await AsyncUtil.AsynchronizeWithTimeout<GraphJsonObjectCallback, Tuple<JSONObject, GraphResponse>>(_settings.Timeout, new GraphJsonObjectCallback(), clb =>
            {
                var request = GraphRequest.NewMeRequest(AccessToken.CurrentAccessToken, clb);
                request.Parameters.PutString("fields", joinedUserFields);
                request.Version = _settings.ApiVersion;
                request.ExecuteAsync();
            });

            var userData = response.Item1.ToUser();

            // A nonblank AfterCursor means more friends remain after the me response. They are
            // fetched with only the id field, starting from that cursor, and are only counted. For
            // example, if the follow-up pages return 5 and 2 friends, FriendsInAppCount rises by
            // 7.
            if (!string.IsNullOrWhiteSpace(userData.AfterCursor))
            {
                var friends = await GetFriendsInternal(accessToken, token, "id", userData.AfterCursor);
                userData.FriendsInAppCount += friends.Count();
            }

            return userData;
        }

        public async Task<IEnumerable<string>> GetCurrentPermissions(string accessToken, CancellationToken token)
        {
            Log.Info("GetCurrentPermissions");
            var response = await AsyncUtil.AsynchronizeWithTimeout<GraphResponseCallback, GraphResponse>(_settings.Timeout, new GraphResponseCallback(), clb =>
            {
                var request = GraphRequest.NewGraphPathRequest(
                        AccessToken.CurrentAccessToken,
                        "me/permissions",
                        clb);
                request.Version = _settings.ApiVersion;
                request.ExecuteAsync();
            });

            var graphResponse = response.JSONObject;
            return DataExtensions.GetPermissions(graphResponse);
        }

        public Task<IEnumerable<FacebookFriend>> GetFriends(string accessToken, CancellationToken token)
        {
            return GetFriendsInternal(accessToken, token);
        }

        private async Task<IEnumerable<FacebookFriend>> GetFriendsInternal(string accessToken, CancellationToken token,
            string fields = FriendFieldsDefault, string after = null)
        {
            Log.Info("GetFriendsInternal");
            // afterCursor is captured by the request lambda, so each pass sends the cursor set by
            // the previous page. A null or blank cursor sends no after parameter, so the first
            // page is requested.
            var afterCursor = after;
            var hasAfterCursor = true;
            var limit = _settings.FriendsLimit;
            var result = new List<FacebookFriend>();

            while (hasAfterCursor)
            {
                var response = await AsyncUtil.AsynchronizeWithTimeout<GraphJsonArrayCallback, Tuple<JSONArray, GraphResponse>>(_settings.Timeout, new GraphJsonArrayCallback(), clb =>
                {
                    var request = GraphRequest.NewMyFriendsRequest(AccessToken.CurrentAccessToken, clb);
                    request.Parameters.PutString("fields", fields);
                    request.Parameters.PutInt("limit", limit);
                    request.Version = _settings.ApiVersion;
                    if (!string.IsNullOrWhiteSpace(afterCursor))
                    {
                        request.Parameters.PutString("after", afterCursor);
                    }

                    request.ExecuteAsync();
                });

                var graphResponse = response.Item2;
                var dto = _dtoFormatter.Deserialize<DataWrapperDto<List<FriendDto>>>(graphResponse.RawResponse);
                // Paging continues only when the reply has both a nonblank cursors.after and a
                // nonblank next link. A null DTO or missing paging stops the loop. Example:
                // replies with cursor A, then cursor B, then no next link make three requests and
                // concatenate three pages.
                if (dto != null && dto.paging != null && dto.paging.cursors != null && !string.IsNullOrWhiteSpace(dto.paging.cursors.after) &&
                    !string.IsNullOrWhiteSpace(dto.paging.next))
                {
                    afterCursor = dto.paging.cursors.after;
                }
                else
                {
                    hasAfterCursor = false;
                }

                // This runs on the last page too, since the stop decision above only affects
                // further requests. AddRange materializes the lazy sequence that ToFriends
                // returns.
                var resultFriends = ToFriends(dto);
                result.AddRange(resultFriends);
            }

            return result;
        }

        public async Task<IEnumerable<FacebookFriend>> GetInvitableFriends(string accessToken, IEnumerable<string> excludedIds, CancellationToken token)
        {
            Log.Info("GetInvitableFriends");
            var response = await AsyncUtil.AsynchronizeWithTimeout<GraphResponseCallback, GraphResponse>(_settings.Timeout, new GraphResponseCallback(), clb =>
            {
                var request = new GraphRequest(
                    AccessToken.CurrentAccessToken,
                    "me/invitable_friends",
                    null,
                    HttpMethod.Post,
                    clb)
                {
                    Version = _settings.ApiVersion
                };
                request.Parameters.PutString("fields", FriendFieldsPicture);
                // Uses the class constant FriendsLimit of 5000, not the settings value, and
                // fetches a single page with no cursor loop.
                request.Parameters.PutInt("limit", FriendsLimit);
                // Builds a bracketed list of quoted ids: ids 1 and 2 give ['1','2'], and an empty
                // set gives []. excludedIds must not be null, because Select runs here.
                var excludedValue = string.Format("[{0}]", string.Join(",", excludedIds.Select(id => string.Format("'{0}'", id))));
                request.Parameters.PutString("excluded_ids", excludedValue);
                request.Parameters.PutString("method", "get");
                
                request.ExecuteAsync();
            });

            var graphResponse = response.RawResponse;
            var dto = _dtoFormatter.Deserialize<DataWrapperDto<List<FriendDto>>>(graphResponse);
            return ToFriends(dto);
        }

        public Task<T> PostActivity<T>(string appId, Dictionary<string, string> parameters, CancellationToken token)
        {
            return Task.FromResult(default(T));
        }

        public async Task<string> PostPictureToStaging(string accessToken, Stream imageStream, CancellationToken token)
        {
            Log.Info("PostPictureToStaging");
            // Unlike the other calls this one has no timeout, so it waits until the SDK invokes
            // the callback. The stream is decoded into a Bitmap before the request is built.
            var response = await AsyncUtil.Asynchronize<GraphResponseCallback, GraphResponse>(new GraphResponseCallback(), clb =>
            {
                var request =
                    CreateUploadStagingResourceWithImageRequest(AccessToken.CurrentAccessToken, BitmapFactory.DecodeStream(imageStream), clb);
                request.Version = _settings.ApiVersion;
                request.ExecuteAsync();
            });

            var response1 = _dtoFormatter.Deserialize<PublishedImageDto>(response.RawResponse);
            // Returns null when the body deserializes to null, otherwise the uri from the staging
            // upload reply.
            return response1?.uri;
        }

		public Task<bool> IsSessionValid(string accessToken, string appId, CancellationToken token)
		{
			Log.Info("IsSessionValid");
			// Checks only the SDK's current token and whether its expiry lies after now. The
			// accessToken and appId arguments are not consulted.
			var currentToken = AccessToken.CurrentAccessToken;
			var result = currentToken != null && currentToken.Expires.After(new Java.Util.Date());
			return Task.FromResult(result);
		}

        public Task<DateTime> GetTokenExpirationTime(string accessToken, string appId, CancellationToken token)
        {
            Log.Info("GetTokenExpirationTime");
            throw new NotSupportedException();
        }

        private static readonly XLog.Logger Log = LogManager.Default.GetLogger("AndroidFacebookApi");
        private const int FriendsLimit = 5000;
        private const string FriendFieldsDefault = "id,name,first_name,last_name";
        private const string FriendFieldsPicture = "id,name,first_name,last_name,picture";

        private readonly FacebookSettings _settings;
        private readonly IDtoFormatter _dtoFormatter;

        /// <summary>
        /// Skips null entries and maps the rest lazily. A null DTO or null data yields an empty
        /// sequence rather than null.
        /// </summary>
        private static IEnumerable<FacebookFriend> ToFriends(DataWrapperDto<List<FriendDto>> dto)
        {
            if (dto != null && dto.data != null)
            {
                return dto.data.Where(f => f != null)
                    .Select(f => f.ToFriend());
            }

            return Enumerable.Empty<FacebookFriend>();
        }

        private static GraphRequest CreateUploadStagingResourceWithImageRequest(AccessToken accessToken, Bitmap image, GraphRequest.ICallback callback)
        {
            // The single bundle entry carries the bitmap as a parcelable under file, and the
            // request posts it to me/staging_resources.
            var parameters = new Bundle(1);
            parameters.PutParcelable("file", image);
            return new GraphRequest(accessToken, "me/staging_resources", parameters, HttpMethod.Post, callback);
        }
    }
}
