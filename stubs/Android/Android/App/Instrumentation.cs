// Stands in for Android.App.Instrumentation: how the system (here the host that plays Android's part) drives
// the application's and activities' lifecycles.
using Android.Content;
using Android.OS;

namespace Android.App
{
    public class Instrumentation : Java.Lang.Object
    {
        public void CallApplicationOnCreate(Application app) => app.OnCreate();

        public void CallActivityOnCreate(Activity activity, Bundle icicle) => activity.PerformCreate(icicle);

        public void CallActivityOnStart(Activity activity) => activity.PerformStart();

        public void CallActivityOnResume(Activity activity) => activity.PerformResume();

        public void CallActivityOnPause(Activity activity) => activity.PerformPause();

        public void CallActivityOnStop(Activity activity) => activity.PerformStop();

        public void CallActivityOnDestroy(Activity activity) => activity.PerformDestroy();

        public void CallActivityOnNewIntent(Activity activity, Intent intent) => activity.PerformNewIntent(intent);

        public void CallActivityOnResult(Activity activity, int requestCode, Result resultCode, Intent data) =>
            activity.PerformActivityResult(requestCode, resultCode, data);

        public void CallActivityOnSaveInstanceState(Activity activity, Bundle outState, PersistableBundle outPersistentState) =>
            activity.OnSaveInstanceState(outState, outPersistentState);
    }
}
