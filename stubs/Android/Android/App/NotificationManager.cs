// Stands in for Android.App.NotificationManager: the notifications the app shows, held until cancelled.
using System.Collections.Generic;

namespace Android.App
{
    public class NotificationManager : Java.Lang.Object
    {
        private readonly Dictionary<int, Notification> _shown = new Dictionary<int, Notification>();
        private readonly Dictionary<string, NotificationChannel> _channels = new Dictionary<string, NotificationChannel>();

        public NotificationChannel GetNotificationChannel(string channelId)
        {
            lock (_channels)
                return _channels.TryGetValue(channelId, out var channel) ? channel : null;
        }

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            // Replaces a channel of the same id outright; Android keeps the existing channel and
            // updates only a few of its fields.
            lock (_channels)
                _channels[channel.Id] = channel;
        }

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
