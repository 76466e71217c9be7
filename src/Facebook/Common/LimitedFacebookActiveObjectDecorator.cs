/*
 * Wraps an ILimitedFacebook and forwards every member to it; only Authenticate is moved onto the
 * TaskScheduler given to the constructor, and the other members are called directly on the
 * caller's thread.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Facebook.Common.Model;

namespace Facebook.Common
{
    public class LimitedFacebookActiveObjectDecorator : ILimitedFacebook
    {
        private readonly ILimitedFacebook _facebook;
        private TaskFactory _taskFactory;

        public LimitedFacebookActiveObjectDecorator(ILimitedFacebook facebook, TaskScheduler scheduler)
        {
            _facebook = facebook;
            // Tasks started here run on the given scheduler; HideScheduler makes code inside them
            // see the default scheduler as current, and DenyChildAttach keeps inner tasks from
            // attaching as children.
            _taskFactory = new TaskFactory(CancellationToken.None, TaskCreationOptions.DenyChildAttach | TaskCreationOptions.HideScheduler,
                TaskContinuationOptions.DenyChildAttach | TaskContinuationOptions.HideScheduler, scheduler);
        }

        public string Api => _facebook.Api;

        public Task<FacebookUser> Authenticate(string[] permissions = null, bool ignoreCachedToken = false)
        {
            // StartNew returns a task of a task here; Unwrap yields one task that completes when
            // the inner authentication finishes, carrying its result or exception.
            return _taskFactory.StartNew(() => _facebook.Authenticate(permissions, ignoreCachedToken)).Unwrap();
        }

        public void UpdateDataProcessingOptions(DataProcessingOptions options)
        {
            // Called directly, not through the scheduler, like every member below.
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
            return _facebook.FetchDeferredAppLinkData();
        }

        public string GetAuthenticatedUserPictureUri(string userId, int width, int height)
        {
            return _facebook.GetAuthenticatedUserPictureUri(userId, width, height);
        }
    }
}
