// Stands in for Android.App.NotificationManager: the notifications the app shows, held until cancelled.
using System.Collections.Generic;

namespace Android.App
{
    public class NotificationManager : Java.Lang.Object
    {
        private readonly Dictionary<int, Notification> _shown = new Dictionary<int, Notification>();

        public void Notify(int id, Notification notification)
        {
            lock (_shown)
                _shown[id] = notification;
        }

        public void Cancel(int id)
        {
            lock (_shown)
                _shown.Remove(id);
        }

        public void CancelAll()
        {
            lock (_shown)
                _shown.Clear();
        }
    }
}
