// Stands in for Android.App.Notification: a built notification, with its builder and styles.
using Android.Content;
using Android.Widget;

namespace Android.App
{
    public class Notification : Java.Lang.Object
    {
        public int SmallIcon { get; private set; }

        public string ContentTitle { get; private set; }

        public string ContentText { get; private set; }

        public PendingIntent ContentIntent { get; private set; }

        public NotificationDefaults Defaults { get; set; }

        public bool AutoCancel { get; private set; }

        public Style NotificationStyle { get; private set; }

        public string ChannelId { get; private set; }

        public RemoteViews ContentView { get; set; }

        public RemoteViews BigContentView { get; set; }

        public class Builder : Java.Lang.Object
        {
            private readonly Notification _notification = new Notification();

            public Builder(Context context)
            {
            }

            public Builder(Context context, string channelId)
            {
                _notification.ChannelId = channelId;
            }

            public Builder SetSmallIcon(int icon) { _notification.SmallIcon = icon; return this; }

            public Builder SetContentTitle(string title) { _notification.ContentTitle = title; return this; }

            public Builder SetContentText(string text) { _notification.ContentText = text; return this; }

            public Builder SetContentIntent(PendingIntent intent) { _notification.ContentIntent = intent; return this; }

            public Builder SetDefaults(NotificationDefaults defaults) { _notification.Defaults = defaults; return this; }

            public Builder SetAutoCancel(bool autoCancel) { _notification.AutoCancel = autoCancel; return this; }

            public Builder SetStyle(Style style) { _notification.NotificationStyle = style; return this; }

            public Builder SetChannelId(string channelId) { _notification.ChannelId = channelId; return this; }

            /// <summary>
            /// Returns the same notification on every call, so setters used after Build still
            /// change it; Android's Build makes a new one each time.
            /// </summary>
            public Notification Build() => _notification;
        }

        public abstract class Style : Java.Lang.Object
        {
            public string BigContentTitle { get; protected set; }
        }

        public class BigTextStyle : Style
        {
            public string Text { get; private set; }

            public BigTextStyle SetBigContentTitle(string title) { BigContentTitle = title; return this; }

            public BigTextStyle BigText(string cs) { Text = cs; return this; }
        }
    }
}
