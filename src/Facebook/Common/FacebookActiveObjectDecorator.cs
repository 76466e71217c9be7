/*
 * Wraps another IFacebook so that every Task-returning call is started on a TaskScheduler chosen
 * by the caller, while properties, synchronous methods and events pass straight through to the
 * wrapped object. Each async member queues a delegate that calls the same member of the inner
 * object, then unwraps the nested task. Callers therefore see the inner operation's completion,
 * result and faults. The only state is the inner object and the factory built once in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Facebook.Common.Model;

namespace Facebook.Common
{
    public class FacebookActiveObjectDecorator : IFacebook
    {
        private readonly IFacebook _facebook;
        /// <summary>
        /// Routes every delegate it starts to the scheduler passed to the constructor.
        /// </summary>
        private readonly TaskFactory _taskFactory;

        public FacebookActiveObjectDecorator(IFacebook facebook, TaskScheduler scheduler)
        {
            _facebook = facebook;
            // No cancellation token is given, so queued calls cannot be cancelled through the
            // factory. DenyChildAttach stops tasks created inside the delegates from attaching as
            // children, so a returned task never waits on them implicitly. HideScheduler makes
            // TaskScheduler.Current report the default scheduler inside the delegates. Work the
            // inner object schedules without a synchronization context therefore goes to the
            // thread pool rather than back onto this scheduler.
            _taskFactory = new TaskFactory(CancellationToken.None, TaskCreationOptions.DenyChildAttach | TaskCreationOptions.HideScheduler, TaskContinuationOptions.DenyChildAttach | TaskContinuationOptions.HideScheduler, scheduler);
        }

        /// <summary>
        /// The properties are read directly from the inner object on the calling thread, bypassing
        /// the scheduler.
        /// </summary>
        public string[] GrantedPermissions => _facebook.GrantedPermissions;

        public string Api => _facebook.Api;

        public DateTime TokenExpirationTime => _facebook.TokenExpirationTime;

        public Task<FacebookUser> Authenticate(string[] permissions = null, bool ignoreCachedToken = false)
        {
            // StartNew yields a Task<Task<FacebookUser>>. Unwrap turns it into one task that
            // finishes only when the inner Authenticate task does, so awaiting it gives the user
            // or the inner exception, not merely the moment the call was dequeued.
            return _taskFactory.StartNew(() => _facebook.Authenticate(permissions, ignoreCachedToken)).Unwrap();
        }

        public Task<HashSet<string>> RequestNewPermissions(IEnumerable<string> permissions)
        {
            return _taskFactory.StartNew(() => _facebook.RequestNewPermissions(permissions)).Unwrap();
        }

        public Task ReauthorizeDataAccess()
        {
           return _taskFactory.StartNew(() => _facebook.ReauthorizeDataAccess()).Unwrap();
        }

        /// <summary>
        /// Runs synchronously on the caller's thread, unlike the task-returning members.
        /// </summary>
        public bool IsDataAccessExpired()
        {
            return _facebook.IsDataAccessExpired();
        }

        public void UpdateDataProcessingOptions(DataProcessingOptions options)
        {
            _facebook.UpdateDataProcessingOptions(options);
        }

        public Task Logout()
        {
            return _taskFactory.StartNew(() => _facebook.Logout()).Unwrap();
        }

        public Task<FacebookUser> GetMe(string[] userFields = null)
        {
            return _taskFactory.StartNew(() => _facebook.GetMe(userFields)).Unwrap();
        }

        public Task<IEnumerable<FacebookFriend>> GetFriends()
        {
            return _taskFactory
                .StartNew(() => _facebook.GetFriends())
                .Unwrap();
        }

        public Task<IEnumerable<FacebookFriend>> GetInvitableFriends(IEnumerable<string> excludedIds)
        {
            return _taskFactory
                .StartNew(() => _facebook.GetInvitableFriends(excludedIds))
                .Unwrap();
        }

        public Task<IEnumerable<string>> GetCurrentPermissionsAsync()
        {
            return _taskFactory
                .StartNew(() => _facebook.GetCurrentPermissionsAsync())
                .Unwrap();
        }

        public Task<bool> PostToWallViaDialog(string userId, string title, string caption, string description,
                                              string imageUrl,
                                              string objectUrl, string actionLink)
        {
            return  _taskFactory
                .StartNew(() => _facebook.PostToWallViaDialog(userId, title, caption, description, imageUrl, objectUrl, actionLink))
                .Unwrap();
        }

        /// <summary>
        /// The delegate may run after this method returns, so the stream must stay open at least
        /// until the inner call has been made.
        /// </summary>
        public Task<string> PostPictureToStaging(Stream imageStream)
        {
            return _taskFactory
                .StartNew(() => _facebook.PostPictureToStaging(imageStream))
                .Unwrap();
        }

        public Task<bool> PostOgViaDialog(string ogAction, Dictionary<string, string> ogStoryParams, string ogObject)
        {
            return _taskFactory
                .StartNew(() => _facebook.PostOgViaDialog(ogAction, ogStoryParams, ogObject))
                .Unwrap();
        }

        public Task<bool> PostOgViaDialog(string ogAction, string ogUrl, string ogObject)
        {
            return _taskFactory
                .StartNew(() => _facebook.PostOgViaDialog(ogAction, ogUrl, ogObject))
                .Unwrap();
        }

        /// <summary>
        /// T is passed through unchanged, so the unwrapped task carries whatever result type the
        /// inner PostActivity&lt;T&gt; produces.
        /// </summary>
        public Task<T> PostActivity<T>(string appId, Dictionary<string, string> parameters)
        {
            return _taskFactory
                .StartNew(() => _facebook.PostActivity<T>(appId, parameters))
                .Unwrap();
        }

        public Task<AppRequestResult> SendAppRequest(string title, string message,
                                                     IEnumerable<string> inviteTokens, string data = null)
        {
            return _taskFactory.StartNew(() => _facebook.SendAppRequest(title, message, inviteTokens, data)).Unwrap();
        }

        public Task<AppRequestResult> SendAppRequest(string title, string message, AppRequestFilter filter,
                                                     string data = null)
        {
            return _taskFactory.StartNew(() => _facebook.SendAppRequest(title, message, filter, data)).Unwrap();
        }

        /// <summary>
        /// Subscriptions are forwarded to the inner object, which keeps the handlers and raises
        /// them on its own threads; the decorator holds no handler list.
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
            return _taskFactory.StartNew(() => _facebook.HasPermission(permission)).Unwrap();
        }

        public Task<string> FetchDeferredAppLinkData()
        {
            return _taskFactory.StartNew(() => _facebook.FetchDeferredAppLinkData()).Unwrap();
        }

        public Task UpdateToken(string accessToken)
        {
            return _taskFactory.StartNew(() => _facebook.UpdateToken(accessToken)).Unwrap();
        }

        /// <summary>
        /// Event logging is not queued and runs on the caller's thread.
        /// </summary>
        public void LogEvent(string name, IReadOnlyDictionary<string, string> parameters)
        {
            _facebook.LogEvent(name, parameters);
        }

        public void LogEvent(string name, double valueToSum, IReadOnlyDictionary<string, string> parameters = null)
        {
            _facebook.LogEvent(name, valueToSum, parameters);
        }

        /// <summary>
        /// The URI is built synchronously by the inner object.
        /// </summary>
        public string GetAuthenticatedUserPictureUri(string userId, int width, int height,
                                                     bool useUserAccessToken = false)
        {
            return _facebook.GetAuthenticatedUserPictureUri(userId, width, height, useUserAccessToken);
        }
    }
}
