/*
 * Implements IFacebook on Android over the native Facebook SDK binding, covering login,
 * permissions, Graph calls, sharing, game requests, deferred app links and app events. The
 * constructor requires the SDK to be initialized already, writes process-wide FacebookSdk
 * settings, creates one callback manager and subscribes to the activity lifecycle. Every native
 * dialog goes through OpenDialog, which fires the DialogOpened and DialogClosed events around a
 * task built from a FacebookCallback. The native side reports dialog results to the activity, and
 * OnActivityResult forwards them to the shared callback manager. Most members first check the
 * SDK's current access token through CheckSessionAndPermission, and _currentPermissions caches the
 * granted list after each login or GetMe. Graph requests are delegated to IFacebookApi, and
 * Dispose removes the lifecycle handlers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Net;
using Android.Runtime;
using Com.Facebook;
using Com.Facebook.Appevents;
using Com.Facebook.Applinks;
using Com.Facebook.Login;
using Com.Facebook.Share;
using Com.Facebook.Share.Model;
using Com.Facebook.Share.Widget;
using Facebook.Common;
using Facebook.Common.Exceptions;
using Facebook.Common.Extensions;
using Facebook.Common.Model;
using Facebook.XA.Callbacks;
using Facebook.XA.Extensions;
using JavaObject = Java.Lang.Object;
using AccessToken = Com.Facebook.AccessToken;
using Uri = Android.Net.Uri;
using FacebookException = Facebook.Common.Exceptions.FacebookException;
using CancellationToken = System.Threading.CancellationToken;

namespace Facebook.XA
{
    public class AndroidFacebook : IFacebook, IDisposable
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("AndroidFacebook");

        private readonly Activity _activity;
        private readonly IActivityLifecycle _lifecycle;
        private readonly AndroidFacebookSettings _settings;
        private readonly IFacebookApi _facebookApi;
        private readonly IAppEvents _appEvents;
        private readonly LoginBehavior _loginBehavior;
        private readonly ICallbackManager _callbackManager;
        /// <summary>
        /// Backs the DialogOpened event; OpenDialog fires it before each native dialog is shown.
        /// </summary>
        private readonly AsyncEvent _dialogOpened = new AsyncEvent();
        /// <summary>
        /// Backs the DialogClosed event; OpenDialog fires it after each dialog ends, however it
        /// ends.
        /// </summary>
        private readonly AsyncEvent _dialogClosed = new AsyncEvent();
        /// <summary>
        /// Cached granted permissions. Null until a login or GetMe fills it, and null again after
        /// Logout; GrantedPermissions turns null into an empty array.
        /// </summary>
        private string[] _currentPermissions;
        /// <summary>
        /// Set only by the share dialogs so OnActivityResult can cancel them when the callback
        /// manager does not take a result. OnActivityResult clears it after every activity result.
        /// </summary>
        private FacebookCallback<SharerResult> _activeSharerCallback;

        /// <summary>
        /// Throws FacebookException unless the SDK is initialized, either by Initialize or by the
        /// manifest application id. The global SDK settings are applied before the callback manager
        /// is created and the lifecycle handlers are attached.
        /// </summary>
        public AndroidFacebook(Activity activity, IActivityLifecycle lifecycle, AndroidFacebookSettings settings,
            IFacebookApi facebookApi, IAppEvents appEvents)
        {
            Log.Info("Creating");
            if (!FacebookSdk.IsInitialized)
            {
                throw new FacebookException("You should call AndroidFacebook.Initialize before");
            }

            _activity = activity;
            _lifecycle = lifecycle;
            _settings = settings;
            _facebookApi = facebookApi;
            _appEvents = appEvents;

            Log.Info($"AndroidFacebook has ApiVersion = {settings.ApiVersion}");
            // The settings enum name, upper-cased, must match a constant of the native
            // LoginBehavior enum, because the Java ValueOf lookup rejects unknown names.
            _loginBehavior = LoginBehavior.ValueOf(_settings.LoginBehavior.ToString().ToUpper());
            // These FacebookSdk properties are static, so they affect every SDK user in the
            // process, not just this instance.
            FacebookSdk.GraphApiVersion = _settings.ApiVersion;
            FacebookSdk.IsDebugEnabled = true;
            
            
            SetDataProcessingOptions(_settings.DataProcessingOptions);
            if (_settings.EnableNativeLogs)
            {
                // Enables verbose native logging for app events, cache, developer errors, Graph
                // debug info and warnings, raw responses and requests.
                FacebookSdk.AddLoggingBehavior(LoggingBehavior.AppEvents);
                FacebookSdk.AddLoggingBehavior(LoggingBehavior.Cache);
                FacebookSdk.AddLoggingBehavior(LoggingBehavior.DeveloperErrors);
                FacebookSdk.AddLoggingBehavior(LoggingBehavior.GraphApiDebugInfo);
                FacebookSdk.AddLoggingBehavior(LoggingBehavior.GraphApiDebugWarning);
                FacebookSdk.AddLoggingBehavior(LoggingBehavior.IncludeRawResponses);
                FacebookSdk.AddLoggingBehavior(LoggingBehavior.Requests);
            }

            // One callback manager serves the login, share and game-request dialogs alike; each
            // dialog registers its callback on it before showing.
            _callbackManager = CallbackManagerFactory.Create();
            SubscribeToLifecycleEvents();
        }

        /// <summary>
        /// Country and state are passed only when both have values. If either is missing, only the
        /// option list is sent and the other value is dropped.
        /// </summary>
        private static void SetDataProcessingOptions(DataProcessingOptions options)
        {
            if (options.Country.HasValue && options.State.HasValue)
            {
                FacebookSdk.SetDataProcessingOptions(options.Options, options.Country.Value, options.State.Value);
            }
            else
            {
                FacebookSdk.SetDataProcessingOptions(options.Options);
            }
        }

        /// <summary>
        /// Sets the application id before SdkInitialize so initialization uses it, then enables
        /// automatic app event logging. Must run before any AndroidFacebook is constructed.
        /// </summary>
        [Obsolete("This type of initialization is deprecated by facebook. Should not be used in Release builds. Cause known crash on old androids. Please use com.facebook.sdk.ApplicationId attribute instead")]
        public static void Initialize(Context context, string appId)
        {
            var callback = new InitializeCallback(() => { Log.Info("Facebook SDK Initialized"); });
            FacebookSdk.ApplicationId = appId;
            FacebookSdk.SdkInitialize(context, callback);
            FacebookSdk.AutoLogAppEventsEnabled = true;
        }

        public void Dispose()
        {
            Log.Info("Disposing");
            UnsubscribeFromLifecycleEvents();
        }

        public string[] GrantedPermissions => _currentPermissions ?? new string[0];

        public string Api => _settings.ApiVersion;

        /// <summary>
        /// Throws FacebookUnauthorizedCallException when there is no current token or it has
        /// expired.
        /// </summary>
        public DateTime TokenExpirationTime
        {
            get
            {
                CheckSessionAndPermission();
                return AccessToken.CurrentAccessToken.Expires.ToDateTime();
            }
        }

        public Task<bool> HasPermission(string permission)
        {
            CheckSessionAndPermission();
            // Checks the permissions cached from the last login or GetMe. The live token is used
            // only while nothing has been cached yet.
            string[] granted = _currentPermissions ?? AccessToken.CurrentAccessToken.Permissions?.ToArray() ?? new string[0];
            return Task.FromResult(granted.Contains(permission));
        }

        /// <summary>
        /// Defaults to public_profile when no permissions are given. A valid cached token is reused
        /// unless ignoreCachedToken is set; otherwise the login dialog asks only for the read
        /// permissions. Any write permissions still outstanding are requested in a second dialog.
        /// The result always comes from GetMe, which also refreshes the permission cache.
        /// </summary>
        public async Task<FacebookUser> Authenticate(string[] permissions = null, bool ignoreCachedToken = false)
        {
            if (permissions == null || permissions.Length == 0)
            {
                permissions = new[] {"public_profile"};
            }

            var readPermissions = Permissions.GetRead(permissions);
            var writePermissions = Permissions.GetWrite(permissions);

            Log.Info($"Authenticate with permissions read = [{string.Join(", ", readPermissions)}], write = [{string.Join(", ", writePermissions)}]");
            var token = AccessToken.CurrentAccessToken;
            // An expired token, or an explicit ignoreCachedToken, forces a fresh login dialog.
            if (token != null && !token.IsExpired && !ignoreCachedToken)
            {
                Log.Info($"Access token exists. GrantedPermissions = [{string.Join(", ", token.Permissions)}], DeclinedPermissions = [{string.Join(", ", token.DeclinedPermissions)}]");
                _currentPermissions = token.Permissions.ToArray();
                _appEvents.UpdateLogger(token.Token);
            }
            else
            {
                LoginResult loginResult = await OpenDialog(() => new FacebookCallback<LoginResult>().Asynchronize(clb =>
                {
                    LoginManager.Instance.RegisterCallback(_callbackManager, clb);
                    LoginManager.Instance.SetLoginBehavior(_loginBehavior).LogInWithReadPermissions(_activity, readPermissions);
                }));
                _currentPermissions = loginResult.AccessToken.Permissions.ToArray();
                
                Log.Info($"Logined successfully. GrantedPermissions = [{string.Join(", ", loginResult.AccessToken.Permissions)}], DeclinedPermissions = [{string.Join(", ", loginResult.AccessToken.DeclinedPermissions)}], RecentlyGrantedPermissions = [{string.Join(", ", loginResult.RecentlyGrantedPermissions)}], RecentlyDeniedPermissions = [{string.Join(", ", loginResult.RecentlyDeniedPermissions)}]");
                // Granted and declined permissions both count as settled. For example, with two
                // write permissions where one is granted and none is declined, the intersection
                // has one entry, 1 < 2, and the extra dialog opens. If the other one was declined,
                // the count is 2 and the user is not asked again.
                if (writePermissions.Any() &&
                    loginResult.AccessToken.DeclinedPermissions
                               .Concat(_currentPermissions)
                               .Intersect(writePermissions).Count() < writePermissions.Length)
                {
                    Log.Info($"Requesting new write permissions [{string.Join(", ", writePermissions)}]");
                    try
                    {
                        // Passes only the write permissions, so this request opens the
                        // publish-permission dialog.
                        await RequestNewPermissions(writePermissions);
                    }
                    catch (FacebookUserCancelledException)
                    {
                        // do not pass cancellation for write permissions
                    }
                }
                
                // Points the app events logger at the new token before the profile is fetched.
                _appEvents.UpdateLogger(loginResult.AccessToken.Token);
            }

            return await GetMe();
        }

        /// <summary>
        /// Read permissions are requested first, then write permissions, each in its own login
        /// dialog, and each success replaces the cache. A cancellation is logged and rethrown, so
        /// cancelling the read dialog means the write dialog never opens. The returned set comes
        /// from the live token, not the cache.
        /// </summary>
        public async Task<HashSet<string>> RequestNewPermissions(IEnumerable<string> permissions)
        {
            var permArray = permissions.ToArray();
            var readPermissions = Permissions.GetRead(permArray);
            var writePermissions = Permissions.GetWrite(permArray);

            if (readPermissions.Length > 0)
            {
                try
                {
                    LoginResult loginResult = await OpenDialog(() => new FacebookCallback<LoginResult>().Asynchronize(clb =>
                    {
                        LoginManager.Instance.RegisterCallback(_callbackManager, clb);
                        LoginManager.Instance.SetLoginBehavior(_loginBehavior).LogInWithReadPermissions(_activity, readPermissions);
                    }));
                    _currentPermissions = loginResult.AccessToken.Permissions.ToArray();
                }
                catch (FacebookUserCancelledException e)
                {
                    Log.Info("Read permission request canceled.", e);
                    throw;
                }
            }

            if (writePermissions.Length > 0)
            {
                try
                {
                    LoginResult loginResult = await OpenDialog(() => new FacebookCallback<LoginResult>().Asynchronize(clb =>
                    {
                        LoginManager.Instance.RegisterCallback(_callbackManager, clb);
                        LoginManager.Instance.SetLoginBehavior(_loginBehavior).LogInWithPublishPermissions(_activity, writePermissions);
                    }));
                    _currentPermissions = loginResult.AccessToken.Permissions.ToArray();
                }
                catch (FacebookUserCancelledException e)
                {
                    Log.Info("Write permission request canceled.", e);
                    throw;
                }
            }

            return new HashSet<string>(AccessToken.CurrentAccessToken.Permissions);
        }

        /// <summary>
        /// Opens the native data-access reauthorization flow and replaces the cached permissions
        /// with those of the returned token. A cancellation is logged and rethrown.
        /// </summary>
        public async Task ReauthorizeDataAccess()
        {
            try
            {
                LoginResult loginResult = await OpenDialog(() => new FacebookCallback<LoginResult>().Asynchronize(clb =>
                {
                    LoginManager.Instance.RegisterCallback(_callbackManager, clb);
                    LoginManager.Instance.ReauthorizeDataAccess(_activity);
                }));

                _currentPermissions = loginResult.AccessToken.Permissions.ToArray();
            }
            catch (FacebookUserCancelledException e)
            {
                Log.Info("Reauthorization was canceled.", e);
                throw;
            }
        }

        /// <summary>
        /// Requires a valid session, then reports the live token's data-access expiry flag.
        /// </summary>
        public bool IsDataAccessExpired()
        {
            CheckSessionAndPermission();
            return AccessToken.CurrentAccessToken.IsDataAccessExpired;
        }

        public void UpdateDataProcessingOptions(DataProcessingOptions options) => SetDataProcessingOptions(options);

        /// <summary>
        /// Clears the cache before the native logout; the work is synchronous, so the returned task
        /// is already complete.
        /// </summary>
        public Task Logout()
        {
            _currentPermissions = null;
            LoginManager.Instance.LogOut();
            return Task.FromResult(Unit.Nothing);
        }

        /// <summary>
        /// With no fields requested, all known user fields are fetched. The cache is replaced with
        /// the permissions the API returned. The token expiration comes from TokenExpirationTime,
        /// which checks the session again.
        /// </summary>
        public async Task<FacebookUser> GetMe(string[] userFields = null)
        {
            CheckSessionAndPermission();
            if (userFields == null || userFields.Length == 0)
            {
                userFields = FacebookUserFields.All;
            }

            FacebookUser user = await _facebookApi.GetMe(AccessToken.CurrentAccessToken.Token, userFields, CancellationToken.None);
            _currentPermissions = user.Permissions;
            user.AccessToken = new Facebook.Common.Model.AccessToken(AccessToken.CurrentAccessToken.Token, false, TokenExpirationTime, AccessToken.CurrentAccessToken.DataAccessExpirationTime.ToDateTime());
            return user;
        }

        /// <summary>
        /// Checked twice: first against the local token's permission list, then remotely through
        /// the API, before the friend list is fetched.
        /// </summary>
        public async Task<IEnumerable<FacebookFriend>> GetFriends()
        {
            CheckSessionAndPermission("user_friends");
            await _facebookApi.CheckRemotePermission(AccessToken.CurrentAccessToken.Token, "user_friends", CancellationToken.None);
            return await _facebookApi.GetFriends(AccessToken.CurrentAccessToken.Token, CancellationToken.None);
        }

        /// <summary>
        /// Same two permission checks as GetFriends; the excluded ids are passed through to the API
        /// call.
        /// </summary>
        public async Task<IEnumerable<FacebookFriend>> GetInvitableFriends(IEnumerable<string> excludedIds)
        {
            CheckSessionAndPermission("user_friends");
            await _facebookApi.CheckRemotePermission(AccessToken.CurrentAccessToken.Token, "user_friends", CancellationToken.None);
            return await _facebookApi.GetInvitableFriends(AccessToken.CurrentAccessToken.Token, excludedIds, CancellationToken.None);
        }
        
        /// <summary>
        /// Asks the API for permissions instead of reading the cache or the local token.
        /// </summary>
        public Task<IEnumerable<string>> GetCurrentPermissionsAsync()
        {
            CheckSessionAndPermission();
            return _facebookApi.GetCurrentPermissions(AccessToken.CurrentAccessToken.Token, CancellationToken.None);
        }

        /// <summary>
        /// Builds link content from caption, description, image URL and object URL, and shows it in
        /// the share dialog mode named in the settings. The sharer callback is kept in
        /// _activeSharerCallback, so a cancel result the callback manager ignores can still end the
        /// task. Returns true when a result object is produced.
        /// </summary>
        public async Task<bool> PostToWallViaDialog(string userId, string title, string caption, string description,
            string imageUrl, string objectUrl, string actionLink)
        {
            var shareDialog = new ShareDialog(_activity);
            var linkContent = new ShareLinkContent.Builder().SetContentTitle(caption).SetContentDescription(description)
                                                  .SetImageUrl(Uri.Parse(imageUrl)).SetContentUrl(Uri.Parse(objectUrl))
                                                  .JavaCast<ShareLinkContent.Builder>().Build();
            SharerResult result = await OpenDialog(() =>
            {
                _activeSharerCallback = new FacebookCallback<SharerResult>();
                return _activeSharerCallback.Asynchronize(clb =>
                {
                    // As with login behavior, the settings enum name upper-cased must match a
                    // native ShareDialog.Mode constant.
                    var mode = ShareDialog.Mode.ValueOf(_settings.PostOgDialogBehavior.ToString().ToUpper());
                    shareDialog.RegisterCallback(_callbackManager, clb);
                    shareDialog.Show(linkContent, mode);
                });
            });
            Log.Debug($"Shared post withPostId = {result.PostId}");
            return result != null;
        }

        /// <summary>
        /// Uploads the stream with the current token through the API and returns the API's string
        /// result.
        /// </summary>
        public Task<string> PostPictureToStaging(Stream imageStream)
        {
            return _facebookApi.PostPictureToStaging(AccessToken.CurrentAccessToken.Token, imageStream, CancellationToken.None);
        }

        /// <summary>
        /// Each story parameter becomes a string property of a new Open Graph object. The object is
        /// attached to the action under the ogObject key, which also serves as the preview property
        /// name.
        /// </summary>
        public Task<bool> PostOgViaDialog(string ogAction, Dictionary<string, string> ogStoryParams, string ogObject)
        {
            Log.Info("PostOgViaDialog");
            CheckSessionAndPermission();
            var shareOpenGraphObjectBuilder = new ShareOpenGraphObject.Builder();
            foreach (KeyValuePair<string, string> kvp in ogStoryParams)
            {
                shareOpenGraphObjectBuilder.PutString(kvp.Key, kvp.Value);
            }
            var shareOpenGraphObject = shareOpenGraphObjectBuilder.Build();
            var shareOpenGraphActionBuilder = new ShareOpenGraphAction.Builder().SetActionType(ogAction);
            shareOpenGraphActionBuilder.PutObject(ogObject, shareOpenGraphObject);
            var shareOpenGraphAction = shareOpenGraphActionBuilder.Build();
            return PostOgViaDialogInternal(shareOpenGraphAction, ogObject);
        }

        /// <summary>
        /// Variant in which the object is given as a URL string stored on the action under the
        /// ogObject key, rather than as a built object.
        /// </summary>
        public Task<bool> PostOgViaDialog(string ogAction, string ogUrl, string ogObject)
        {
            Log.Info("PostOgViaDialog");
            CheckSessionAndPermission();
            var shareOpenGraphActionBuilder = new ShareOpenGraphAction.Builder().SetActionType(ogAction);
            shareOpenGraphActionBuilder.PutString(ogObject, ogUrl);
            var shareOpenGraphAction = shareOpenGraphActionBuilder.Build();
            return PostOgViaDialogInternal(shareOpenGraphAction, ogObject);
        }

        /// <summary>
        /// Shows the Open Graph content in the share dialog in the same way PostToWallViaDialog
        /// does. Returns true once the dialog task completes with a result.
        /// </summary>
        private async Task<bool> PostOgViaDialogInternal(ShareOpenGraphAction action, string ogObject)
        {
            var content = new ShareOpenGraphContent.Builder().SetPreviewPropertyName(ogObject).SetAction(action).Build();
            var shareDialog = new ShareDialog(_activity);
            SharerResult result = await OpenDialog(() =>
            {
                _activeSharerCallback = new FacebookCallback<SharerResult>();
                return _activeSharerCallback.Asynchronize(clb =>
                {
                    var mode = ShareDialog.Mode.ValueOf(_settings.PostOgDialogBehavior.ToString().ToUpper());
                    shareDialog.RegisterCallback(_callbackManager, clb);
                    shareDialog.Show(content, mode);
                });
            });
            Log.Debug("Shared og post withPostId = " + result.PostId);
            return true;
        }

        public Task<T> PostActivity<T>(string appId, Dictionary<string, string> parameters)
        {
            // Not work in android
            return Task.FromResult(default(T));
        }

        /// <summary>
        /// Sends to specific invitees with no filter; SendAppRequestImpl uses at most 50 of the
        /// tokens.
        /// </summary>
        public Task<AppRequestResult> SendAppRequest(string title, string message, IEnumerable<string> inviteTokens, string data = null)
        {
            return SendAppRequestImpl(title, message, inviteTokens, AppRequestFilter.None, data);
        }

        /// <summary>
        /// Sends with a recipient filter and an empty id list, so the filter decides who the
        /// recipients are.
        /// </summary>
        public Task<AppRequestResult> SendAppRequest(string title, string message, AppRequestFilter filter, string data = null)
        {
            return SendAppRequestImpl(title, message, new string[0], filter, data);
        }

        /// <summary>
        /// Handlers are awaited by OpenDialog before each dialog appears.
        /// </summary>
        public event Func<Task> DialogOpened
        {
            add => _dialogOpened.Fired += value;
            remove => _dialogOpened.Fired -= value;
        }

        /// <summary>
        /// Handlers are awaited by OpenDialog after each dialog ends, including when it fails or is
        /// cancelled.
        /// </summary>
        public event Func<Task> DialogClosed
        {
            add => _dialogClosed.Fired += value;
            remove => _dialogClosed.Fired -= value;
        }

        /// <summary>
        /// Awaits the native deferred app link fetch through the completion handler. Returns the
        /// native URL from the argument bundle, or an empty string when there is no link data, no
        /// bundle or no such key.
        /// </summary>
        public async Task<string> FetchDeferredAppLinkData()
        {
            Log.Info("FetchDeferredAppLinkData");
            var handler = new DeferedCompletionHandler();
        
            AppLinkData.FetchDeferredAppLinkData(_activity.ApplicationContext, handler);
            var result = await handler.Result;
        
            if (result != null && result.ArgumentBundle != null)
            {
                return result.ArgumentBundle.GetString("com.facebook.platform.APPLINK_NATIVE_URL") ?? string.Empty;
            }

            return string.Empty;
        }

        /// <summary>
        /// Replacing the token from outside is not available on Android; every call throws
        /// NotSupportedException.
        /// </summary>
        public Task UpdateToken(string accessToken)
        {
            Log.Info("UpdateToken");
            throw new NotSupportedException();
        }

        public void LogEvent(string name, IReadOnlyDictionary<string, string> parameters = null)
        {
            _appEvents.LogEvent(name, parameters);
        }

        public void LogEvent(string name, double valueToSum, IReadOnlyDictionary<string, string> parameters = null)
        {
            _appEvents.LogEvent(name, valueToSum, parameters);
        }

        /// <summary>
        /// With useUserAccessToken the session must be valid and the user's token is used;
        /// otherwise the client access token from the settings is used and no session check is
        /// made.
        /// </summary>
        public string GetAuthenticatedUserPictureUri(string userId, int width, int height, bool useUserAccessToken = false)
        {
            if (useUserAccessToken)
            {
                CheckSessionAndPermission();
                return UserPictureUtil.GetAuthenticatedUserPictureUri(AccessToken.CurrentAccessToken.Token, userId, width, height);
            }
            return UserPictureUtil.GetAuthenticatedUserPictureUri(_settings.ClientAccessToken, userId, width, height);
        }

        /// <summary>
        /// Checks the live SDK token, not the cache. For example, a call with "user_friends"
        /// against a valid token without that permission throws FacebookNoPermissionException
        /// naming only "user_friends"; a missing or expired token throws
        /// FacebookUnauthorizedCallException first.
        /// </summary>
        private void CheckSessionAndPermission(string permission = null)
        {
            AccessToken token = AccessToken.CurrentAccessToken;
            if (token == null || token.IsExpired)
            {
                throw new FacebookUnauthorizedCallException();
            }

            if (permission != null && (token.Permissions == null || !token.Permissions.Contains(permission)))
            {
                throw new FacebookNoPermissionException(new[] {permission});
            }
        }

        /// <summary>
        /// Opened handlers finish before func runs, so they complete before the dialog is shown.
        /// The closed event fires in the finally block, so it follows success, cancellation and
        /// failure alike, and the original exception still propagates.
        /// </summary>
        private async Task<T> OpenDialog<T>(Func<Task<T>> func)
        {
            try
            {
                await _dialogOpened.Fire();
                return await func();
            }
            finally
            {
                await _dialogClosed.Fire();
            }
        }

        #region Subscribers

        /// <summary>
        /// Paired with UnsubscribeFromLifecycleEvents in Dispose; without this the callback manager
        /// never sees dialog results.
        /// </summary>
        private void SubscribeToLifecycleEvents()
        {
            _lifecycle.Resulted += OnActivityResult;
            _lifecycle.Resumed += OnResume;
        }

        private void UnsubscribeFromLifecycleEvents()
        {
            _lifecycle.Resulted -= OnActivityResult;
            _lifecycle.Resumed -= OnResume;
        }

        #endregion

        /// <summary>
        /// Reports app activation to the native app events logger on every resume.
        /// </summary>
        private void OnResume()
        {
            AppEventsLogger.ActivateApp(_activity.Application);
        }

        /// <summary>
        /// Results go to the shared callback manager first. If it does not take one and the
        /// activity was cancelled, the pending share callback is cancelled so its task can end. The
        /// field is then cleared in every case, so a later result never reaches an old share
        /// callback.
        /// </summary>
        private void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            if (!_callbackManager.OnActivityResult(requestCode, (int) resultCode, data) && resultCode == Result.Canceled)
            {
                _activeSharerCallback?.OnCancel();
            }

            _activeSharerCallback = null;
        }

        private async Task<AppRequestResult> SendAppRequestImpl(string title, string message, IEnumerable<string> facebookIds, AppRequestFilter filter, string data)
        {
            CheckSessionAndPermission();
            var builder = new GameRequestContent.Builder().SetTitle(title).SetMessage(message);
            // A filter and an id list are exclusive: with a filter the ids are ignored, and
            // without one at most 50 are sent. For example, 60 ids become the first 50 joined by
            // commas, and the last 10 are dropped.
            if (filter != AppRequestFilter.None)
            {
                builder.SetFilters(filter.ToGameReuestFilters());
            }
            else
            {
                // accept 50 first because native sdk accepts a maximum of 50 ids
                builder.SetTo(string.Join(",", facebookIds.Take(50)));
            }

            // Request data is optional and is sent only when non-null.
            if (data != null)
            {
                builder.SetData(data);
            }

            var request = builder.Build().JavaCast<GameRequestContent>();
            var dialog = new GameRequestDialog(_activity);
            GameRequestDialog.Result result = await OpenDialog(() => new FacebookCallback<GameRequestDialog.Result>().Asynchronize(clb =>
            {
                dialog.RegisterCallback(_callbackManager, clb);
                dialog.Show(request);
            }));
            // A null recipient list becomes an empty array, so callers and the debug log below
            // always get an array.
            AppRequestResult appResult = new AppRequestResult(result.RequestId, result.RequestRecipients == null ? new string[0] : result.RequestRecipients.ToArray());
            Log.Info($"Invite successful with RequestId = {appResult.RequestId}");
            Log.Debug($"RequestRecipients = {string.Join(",", appResult.RequestRecipients)}");
            return appResult;
        }
    }
}
