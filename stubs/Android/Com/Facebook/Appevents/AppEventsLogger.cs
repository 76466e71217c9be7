// Stands in for Com.Facebook.Appevents.AppEventsLogger: logs app events for Facebook analytics; Facebook cannot be
// reached, so the events are held, unsent.
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;

namespace Com.Facebook.Appevents
{
    public class AppEventsLogger : Java.Lang.Object
    {
        private AppEventsLogger()
        {
        }

        public static List<string> Unsent { get; } = new List<string>();

        public static AppEventsLogger NewLogger(Context context) => new AppEventsLogger();

        public static void ActivateApp(Application application) => Hold("fb_mobile_activate_app");

        private static void Hold(string eventName)
        {
            lock (Unsent)
                Unsent.Add(eventName);
        }

        public void LogEvent(string eventName) => Hold(eventName);

        /// <summary>
        /// Only the event name is held; the parameters and the value to sum are dropped.
        /// </summary>
        public void LogEvent(string eventName, Bundle parameters) => Hold(eventName);

        public void LogEvent(string eventName, double valueToSum) => Hold(eventName);

        public void LogEvent(string eventName, double valueToSum, Bundle parameters) => Hold(eventName);
    }
}
