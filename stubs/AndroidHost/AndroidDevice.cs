// Plays Android's part inside the app's process: the app's manifest (the application class and the launcher
// activity, found by their attributes as Android finds them), the lifecycle calls and the frame loop, in which the
// user answers the login screen.
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Monosyne.Platform.Android;

namespace AndroidHost
{
    public class AndroidDevice
    {
        /// <summary>Time between two frames of the loop.</summary>
        public static readonly TimeSpan FrameTime = TimeSpan.FromMilliseconds(16);

        private readonly Assembly _app;
        private readonly Action<string> _log;
        private readonly Instrumentation _instrumentation = new Instrumentation();

        public AndroidDevice(Assembly app, Action<string> log)
        {
            _app = app;
            _log = log;
        }

        public Application Application { get; private set; }

        public AndroidActivity Activity { get; private set; }

        /// <summary>The kind of login the user answers the login screen with (LoginPrompt.Buttons); null: none.</summary>
        public string Login { get; set; } = "guest";

        /// <summary>Starts the app as the launcher does: its application, then its launcher activity created,
        /// started and resumed. A test harness hands the automation port in the launch intent.</summary>
        public void Launch(int automationPort)
        {
            var applicationType = _app.GetTypes().Single(t => t.GetCustomAttribute<ApplicationAttribute>() != null
                                                              && typeof(Application).IsAssignableFrom(t));
            var activityType = _app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);

            _log($"creating the application {applicationType.FullName}");
            Application = (Application) Activator.CreateInstance(applicationType, IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
            _instrumentation.CallApplicationOnCreate(Application);

            _log($"creating the launcher activity {activityType.FullName}");
            Activity = (AndroidActivity) Activator.CreateInstance(activityType);
            Activity.Intent = new Intent(Intent.ActionMain).AddCategory(Intent.CategoryLauncher);
            if (automationPort != 0) Activity.Intent.PutExtra("automation_port", automationPort);
            _instrumentation.CallActivityOnCreate(Activity, null);
            // The main thread's looper from here on: what the app posts to its main thread runs in the frame loop.
            SynchronizationContext.SetSynchronizationContext(Activity.Platform.MainThreadEnvironment.SynchronizationContext);
            _log("activity created; starting");
            _instrumentation.CallActivityOnStart(Activity);
            _log("activity started; resuming");
            _instrumentation.CallActivityOnResume(Activity);
            _log("activity resumed");
        }

        /// <summary>Runs the engine's frame loop until done says so or the time is out; true when done.</summary>
        public bool RunFrames(Func<bool> done, TimeSpan timeout)
        {
            var clock = Stopwatch.StartNew();
            var last = clock.Elapsed;
            while (!done())
            {
                if (clock.Elapsed > timeout) return false;
                if (Login != null) LoginPrompt.Answer(Activity, Login);
                Thread.Sleep(FrameTime);
                var now = clock.Elapsed;
                Activity.Game?.Tick(now - last);
                last = now;
            }
            return true;
        }

        /// <summary>Presses the back key: the system hands it to a shown dialog, else to the activity.</summary>
        public void PressBack()
        {
            _log("pressing the back key");
            _instrumentation.SendKeyDownUpSync(Keycode.Back);
        }

        /// <summary>Closes the app as leaving it does: its activity paused, stopped and destroyed.</summary>
        public void Close()
        {
            _log("pausing the activity");
            _instrumentation.CallActivityOnPause(Activity);
            _log("stopping the activity");
            _instrumentation.CallActivityOnStop(Activity);
            _log(AppProcess.Destroying);
            _instrumentation.CallActivityOnDestroy(Activity);
            _log("activity destroyed");
        }
    }
}
