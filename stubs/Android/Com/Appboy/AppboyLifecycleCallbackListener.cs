// Stands in for the Appboy (Braze) SDK's AppboyLifecycleCallbackListener: opens and closes the Braze session with
// the app's activities.
using Android.App;
using Android.OS;

namespace Com.Appboy
{
    public class AppboyLifecycleCallbackListener : Java.Lang.Object, IActivityLifecycleCallbacks
    {
        public int OpenSessions { get; private set; }

        public void OnActivityCreated(Activity activity, Bundle savedInstanceState) { }

        public void OnActivityStarted(Activity activity) => OpenSessions++;

        public void OnActivityResumed(Activity activity) { }

        public void OnActivityPaused(Activity activity) { }

        public void OnActivityStopped(Activity activity) => OpenSessions--;

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState) { }

        public void OnActivityDestroyed(Activity activity) { }
    }
}
