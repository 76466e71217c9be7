using System.Threading.Tasks;
using Com.Facebook;
using Facebook.Common.Exceptions;

namespace Facebook.XA.Callbacks
{
    /// <summary>
    /// Base of the Graph request callbacks: a response with an error fails the task, as
    /// unauthorized when the server answered 401, as no internet when no status came back.
    /// </summary>
    public abstract class GraphCallback<TResponse> : Java.Lang.Object, IFacebookCallback<TResponse>
    {
        private readonly TaskCompletionSource<TResponse> _result = new TaskCompletionSource<TResponse>(TaskCreationOptions.RunContinuationsAsynchronously);

        public Task<TResponse> Result => _result.Task;

        protected void Complete(GraphResponse response, TResponse result)
        {
            var error = response.Error;
            if (error == null)
            {
                _result.TrySetResult(result);
            }
            else if (error.RequestStatusCode == 401)
            {
                _result.TrySetException(new FacebookUnauthorizedCallException(error.ErrorMessage));
            }
            else if (error.RequestStatusCode < 0)
            {
                _result.TrySetException(new FacebookNoInternetException(error.ErrorMessage));
            }
            else
            {
                _result.TrySetException(new Facebook.Common.Exceptions.FacebookException(error.ErrorMessage));
            }
        }
    }
}
