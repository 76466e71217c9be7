// Stands in for Android.App.Application.IActivityLifecycleCallbacks: told of each activity's lifecycle steps.
using Android.OS;

namespace Android.App
{
    public interface IActivityLifecycleCallbacks : Android.Runtime.IJavaObject
    {
        void OnActivityCreated(Activity activity, Bundle savedInstanceState);

        void OnActivityStarted(Activity activity);

        void OnActivityResumed(Activity activity);

        void OnActivityPaused(Activity activity);

        void OnActivityStopped(Activity activity);

        void OnActivitySaveInstanceState(Activity activity, Bundle outState);

        void OnActivityDestroyed(Activity activity);
    }
}
