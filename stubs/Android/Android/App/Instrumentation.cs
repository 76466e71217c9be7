// Stands in for Android.App.Instrumentation: how the system (here the host that plays Android's part) drives
// the application's and activities' lifecycles, and the device's keys.
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public class Instrumentation : Java.Lang.Object
    {
        private Activity _resumed;

        public void CallApplicationOnCreate(Application app) => app.OnCreate();

        public void CallActivityOnCreate(Activity activity, Bundle icicle) => activity.PerformCreate(icicle);

        public void CallActivityOnStart(Activity activity) => activity.PerformStart();

        public void CallActivityOnResume(Activity activity)
        {
            activity.PerformResume();
            _resumed = activity;
        }

        public void CallActivityOnPause(Activity activity)
        {
            _resumed = null;
            activity.PerformPause();
        }

        public void CallActivityOnStop(Activity activity) => activity.PerformStop();

        public void CallActivityOnDestroy(Activity activity) => activity.PerformDestroy();

        public void CallActivityOnNewIntent(Activity activity, Intent intent) => activity.PerformNewIntent(intent);

        public void CallActivityOnResult(Activity activity, int requestCode, Result resultCode, Intent data) =>
            activity.PerformActivityResult(requestCode, resultCode, data);

        public void CallActivityOnSaveInstanceState(Activity activity, Bundle outState, PersistableBundle outPersistentState) =>
            activity.OnSaveInstanceState(outState, outPersistentState);

        /// <summary>
        /// A key pressed and let go, sent to the focused window: the resumed activity's last shown dialog, else the
        /// activity. The stand-in knows the back key alone.
        /// </summary>
        public void SendKeyDownUpSync(Keycode key)
        {
            if (key != Keycode.Back || _resumed == null)
                return;
            var dialog = _resumed.ShownDialogs.LastOrDefault();
            if (dialog != null)
                dialog.OnBackPressed();
            else
                _resumed.OnBackPressed();
        }
    }
}
