// Stands in for Android.App.Activity: a screen of the app. Its lifecycle methods are called by the system,
// here by Instrumentation; the base methods tell the application's lifecycle callbacks.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    public class Activity : Context
    {
        public Activity()
        {
        }

        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>The intent that started the activity.</summary>
        public virtual Intent Intent { get; set; }

        public Application Application => Application.Context as Application;

        public override Context ApplicationContext => Application.Context;

        public bool IsFinishing { get; private set; }

        public bool IsDestroyed { get; private set; }

        /// <summary>The dialogs shown over the activity, the last one on top.</summary>
        internal List<AlertDialog> ShownDialogs { get; } = new List<AlertDialog>();

        protected virtual void OnCreate(Bundle savedInstanceState) => Application?.RaiseLifecycle(this, "created");

        protected virtual void OnStart() => Application?.RaiseLifecycle(this, "started");

        protected virtual void OnResume() => Application?.RaiseLifecycle(this, "resumed");

        protected virtual void OnPause() => Application?.RaiseLifecycle(this, "paused");

        protected virtual void OnStop() => Application?.RaiseLifecycle(this, "stopped");

        protected virtual void OnDestroy()
        {
            IsDestroyed = true;
            Application?.RaiseLifecycle(this, "destroyed");
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public virtual void OnSaveInstanceState(Bundle outState, PersistableBundle outPersistentState) =>
            OnSaveInstanceState(outState);

        protected virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        public virtual void OnWindowFocusChanged(bool hasFocus)
        {
        }

        public virtual void Finish() => IsFinishing = true;

        /// <summary>The system's answer to the back key: by default the activity finishes.</summary>
        public virtual void OnBackPressed() => Finish();

        /// <summary>Runs the action on the UI thread; the stand-in's UI thread is the caller's.</summary>
        public void RunOnUiThread(Action action) => action();

        internal void PerformCreate(Bundle bundle) => OnCreate(bundle);
        internal void PerformStart() => OnStart();
        internal void PerformResume() => OnResume();
        internal void PerformPause() => OnPause();
        internal void PerformStop() => OnStop();
        internal void PerformDestroy() => OnDestroy();
        internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);
        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
    }
}
