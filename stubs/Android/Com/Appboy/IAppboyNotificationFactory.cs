// Stands in for the Appboy (Braze) SDK's IAppboyNotificationFactory: makes the notification of a push.
using Android.App;
using Android.Content;
using Android.OS;
using Com.Appboy.Configuration;

namespace Com.Appboy
{
    public interface IAppboyNotificationFactory : Android.Runtime.IJavaObject
    {
        Notification CreateNotification(AppboyConfigurationProvider configProvider, Context context, Bundle notificationExtras, Bundle appboyExtras);
    }
}
