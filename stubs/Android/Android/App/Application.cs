// Stands in for Android.App.Application: the app's process-wide context. The one created last is Application.Context.
using System;
using Android.Content;
using Android.Runtime;

namespace Android.App
{
    public class Application : Context
    {
        private static Application _context;

        public Application()
        {
            _context = this;
        }

        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            _context = this;
        }

        public static new Context Context => _context;

        public override Context ApplicationContext => this;

        internal event Action<Activity, string> ActivityLifecycle;

        public virtual void OnCreate()
        {
        }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
        {
            ActivityLifecycle += (activity, step) =>
            {
                switch (step)
                {
                    // The created callback always gets a null bundle here; Android passes the
                    // saved state, which is non-null when an activity is recreated.
                    case "created": callback.OnActivityCreated(activity, null); break;
                    case "started": callback.OnActivityStarted(activity); break;
                    case "resumed": callback.OnActivityResumed(activity); break;
                    case "paused": callback.OnActivityPaused(activity); break;
                    case "stopped": callback.OnActivityStopped(activity); break;
                    case "destroyed": callback.OnActivityDestroyed(activity); break;
                }
            };
        }

        internal void RaiseLifecycle(Activity activity, string step) => ActivityLifecycle?.Invoke(activity, step);
    }
}
