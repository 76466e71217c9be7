// Stands in for Android.Content.Context: the app's access to its package, settings, system services and
// broadcasts. Settings stores and registered receivers are process-wide, as on a device.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string ActivityService = "activity";
        public const string AlarmService = "alarm";
        public const string ConnectivityService = "connectivity";
        public const string NotificationService = "notification";
        public const string TelephonyService = "phone";
        public const string WifiService = "wifi";

        private static readonly Dictionary<string, SharedPreferences> Preferences = new Dictionary<string, SharedPreferences>();
        private static readonly List<Tuple<BroadcastReceiver, IntentFilter>> Receivers = new List<Tuple<BroadcastReceiver, IntentFilter>>();
        private static readonly Dictionary<string, Java.Lang.Object> Services = new Dictionary<string, Java.Lang.Object>();

        protected Context()
        {
        }

        protected Context(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual Context ApplicationContext => Android.App.Application.Context;

        /// <summary>The package of the app: the application class's manifest name less the class.</summary>
        public virtual string PackageName
        {
            get
            {
                var app = Android.App.Application.Context;
                var name = app?.GetType().GetCustomAttributes(typeof(Android.App.ApplicationAttribute), true)
                    .Cast<Android.App.ApplicationAttribute>().FirstOrDefault()?.Name;
                return name != null && name.Contains('.') ? name.Substring(0, name.LastIndexOf('.')) : app?.GetType().Namespace?.ToLowerInvariant();
            }
        }

        public virtual Android.Content.PM.PackageManager PackageManager => new Android.Content.PM.PackageManager(this);

        public virtual Android.Content.PM.ApplicationInfo ApplicationInfo => new Android.Content.PM.ApplicationInfo { PackageName = PackageName };

        public virtual Android.Content.Res.Resources Resources => new Android.Content.Res.Resources(Android.App.Application.Context?.GetType().Assembly);

        public virtual ContentResolver ContentResolver => new ContentResolver();

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            // The mode is ignored, where newer Android throws SecurityException for the
            // world-readable and world-writeable modes.
            lock (Preferences)
            {
                if (!Preferences.TryGetValue(name, out var preferences))
                    Preferences[name] = preferences = new SharedPreferences();
                return preferences;
            }
        }

        /// <summary>The system service of the name; null for a service this device does not have.</summary>
        public virtual Java.Lang.Object GetSystemService(string name)
        {
            lock (Services)
            {
                if (!Services.TryGetValue(name, out var service))
                {
                    service = CreateSystemService(name);
                    if (service != null)
                        Services[name] = service;
                }
                return service;
            }
        }

        /// <summary>
        /// ConnectivityService has no case, so GetSystemService gives null for it, where Android
        /// returns a ConnectivityManager.
        /// </summary>
        private static Java.Lang.Object CreateSystemService(string name)
        {
            switch (name)
            {
                case NotificationService: return new Android.App.NotificationManager();
                case ActivityService: return new Android.App.ActivityManager();
                case AlarmService: return new Android.App.AlarmManager();
                case TelephonyService: return new Android.Telephony.TelephonyManager();
                case WifiService: return new Android.Net.Wifi.WifiManager();
                default: return null;
            }
        }

        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (Receivers)
                Receivers.Add(Tuple.Create(receiver, filter));
            // Always null; Android returns the current sticky broadcast matching the filter, if
            // there is one.
            return null;
        }

        public virtual void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (Receivers)
            {
                if (Receivers.RemoveAll(r => r.Item1 == receiver) == 0)
                    throw new Java.Lang.IllegalArgumentException("Receiver not registered: " + receiver);
            }
        }

        /// <summary>Delivers the intent to every registered receiver whose filter takes its action.</summary>
        public virtual void SendBroadcast(Intent intent)
        {
            // Receivers run at once on the calling thread, before this returns; Android delivers
            // broadcasts later, on the main thread.
            foreach (var receiver in ReceiversFor(intent.Action))
                receiver.OnReceive(this, intent);
        }

        internal static List<BroadcastReceiver> ReceiversFor(string action)
        {
            lock (Receivers)
                return Receivers.Where(r => r.Item2.HasAction(action)).Select(r => r.Item1).ToList();
        }

        public virtual void StartActivity(Intent intent)
        {
            // Only records the intent; Android launches the activity and throws
            // ActivityNotFoundException when none matches.
            lock (StartedActivities)
                StartedActivities.Add(intent);
        }

        /// <summary>The intents of the activities started so far, for the host that plays the system's part.</summary>
        public static List<Intent> StartedActivities { get; } = new List<Intent>();
    }
}
