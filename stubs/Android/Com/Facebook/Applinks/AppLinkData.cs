// Stands in for Com.Facebook.Applinks.AppLinkData: the deferred app link of an install; with no Facebook account
// and no reach to Facebook there is none.
using Android.Content;
using Android.OS;

namespace Com.Facebook.Applinks
{
    public class AppLinkData : Java.Lang.Object
    {
        private AppLinkData()
        {
        }

        public Bundle ArgumentBundle { get; private set; }

        public static void FetchDeferredAppLinkData(Context context, ICompletionHandler completionHandler) =>
            completionHandler.OnDeferredAppLinkDataFetched(null);

        public interface ICompletionHandler : Android.Runtime.IJavaObject
        {
            void OnDeferredAppLinkDataFetched(AppLinkData appLinkData);
        }
    }
}
