// Stands in for Android.App.NotificationChannel: a category of the app's notifications.
namespace Android.App
{
    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }

        public string Name { get; }

        public NotificationImportance Importance { get; }

        /// <summary>
        /// Unset, this reads Private in this stub, while an Android channel starts with no
        /// lock-screen override.
        /// </summary>
        public NotificationVisibility LockscreenVisibility { get; set; }

        public bool LightsEnabled { get; private set; }

        public bool VibrationEnabled { get; private set; }

        public void EnableLights(bool lights) => LightsEnabled = lights;

        public void EnableVibration(bool vibration) => VibrationEnabled = vibration;
    }
}
