// Stands in for the Appboy (Braze) SDK's AppboyLifecycleCallbackListener: opens and closes the Braze session with
// the app's activities.
using Android.App;
using Android.OS;
using Android.Util;

namespace Com.Appboy
{
    public class AppboyLifecycleCallbackListener : Java.Lang.Object, IActivityLifecycleCallbacks
    {
        public int OpenSessions { get; private set; }

        public void OnActivityCreated(Activity activity, Bundle savedInstanceState) { }

        public void OnActivityStarted(Activity activity) => Log.Info("Appboy", $"session opened ({++OpenSessions} open)");

        public void OnActivityResumed(Activity activity) { }

        public void OnActivityPaused(Activity activity) { }

        /// <summary>Closes the session an activity opened; one started before the listener came opened none.</summary>
        public void OnActivityStopped(Activity activity)
        {
            if (OpenSessions > 0)
                Log.Info("Appboy", $"session closed ({--OpenSessions} open)");
        }

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState) { }

        public void OnActivityDestroyed(Activity activity) { }
    }
}
