using System;
using System.Threading.Tasks;
using Android.Runtime;
using Facebook.Common.Exceptions;

namespace Facebook.XA.Callbacks
{
    /// <summary>
    /// Turns a dialog's success, cancel or error callback into the result of a task. A cancel
    /// becomes FacebookUserCancelledException.
    /// </summary>
    public class FacebookCallback<T> : Java.Lang.Object, Com.Facebook.IFacebookCallback, IFacebookCallback<T> where T : Java.Lang.Object
    {
        private readonly TaskCompletionSource<T> _result = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);

        public Task<T> Result => _result.Task;

        /// <summary>
        /// Runs start with this callback, then waits for its answer.
        /// </summary>
        public Task<T> Asynchronize(Action<FacebookCallback<T>> start)
        {
            return AsyncUtil.Asynchronize<FacebookCallback<T>, T>(this, start);
        }

        public void OnCancel()
        {
            _result.TrySetException(new FacebookUserCancelledException("Canceled by user"));
        }

        public void OnError(Com.Facebook.FacebookException error)
        {
            _result.TrySetException(new Facebook.Common.Exceptions.FacebookException(error));
        }

        public void OnSuccess(Java.Lang.Object result)
        {
            _result.TrySetResult(result.JavaCast<T>());
        }
    }
}
