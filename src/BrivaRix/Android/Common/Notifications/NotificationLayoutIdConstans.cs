/*
 * Holds, as strings, the names of a standard and a big custom notification layout and of the
 * title, icon, message and background views.
 */
namespace BrivaRix.Android.Common.Notifications
{
    internal class NotificationLayoutIdConstans
    {
        public const string CustomNotificationLayout = "custom_notification";
        public const string CustomNotificationLayoutBig = "custom_notification_big";
        public const string TitleViewId = "title";
        public const string AppIconViewId = "app_icon";
        public const string MessageViewId = "message";
        public const string BackgroundViewId = "background";
    }
}
