// Stands in for AndroidX.Core.App.NotificationCompat: the notification builder of the AndroidX support library.
using Android.App;
using Android.Content;

namespace AndroidX.Core.App
{
    public static class NotificationCompat
    {
        public class Builder : Java.Lang.Object
        {
            private readonly Notification.Builder _builder;

            public Builder(Context context)
            {
                _builder = new Notification.Builder(context);
            }

            public string Ticker { get; private set; }

            public Builder SetAutoCancel(bool autoCancel) { _builder.SetAutoCancel(autoCancel); return this; }

            public Builder SetChannelId(string channelId) { _builder.SetChannelId(channelId); return this; }

            public Builder SetSmallIcon(int icon) { _builder.SetSmallIcon(icon); return this; }

            public Builder SetContentTitle(string title) { _builder.SetContentTitle(title); return this; }

            public Builder SetContentText(string text) { _builder.SetContentText(text); return this; }

            /// <summary>
            /// The ticker is kept only in Ticker and never reaches the built notification, unlike
            /// AndroidX, which sets it as the notification's ticker text.
            /// </summary>
            public Builder SetTicker(string ticker) { Ticker = ticker; return this; }

            public Builder SetContentIntent(PendingIntent intent) { _builder.SetContentIntent(intent); return this; }

            public Notification Build() => _builder.Build();
        }
    }
}
