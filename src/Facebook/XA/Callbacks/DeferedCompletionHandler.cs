using System.Threading.Tasks;
using Com.Facebook.Applinks;

namespace Facebook.XA.Callbacks
{
    /// <summary>
    /// Completes with the deferred app link data, or null when there is none.
    /// </summary>
    public class DeferedCompletionHandler : Java.Lang.Object, AppLinkData.ICompletionHandler
    {
        private readonly TaskCompletionSource<AppLinkData> _result = new TaskCompletionSource<AppLinkData>(TaskCreationOptions.RunContinuationsAsynchronously);

        public Task<AppLinkData> Result => _result.Task;

        public void OnDeferredAppLinkDataFetched(AppLinkData appLinkData)
        {
            _result.TrySetResult(appLinkData);
        }
    }
}
