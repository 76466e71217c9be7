// Stands in for the Appboy (Braze) SDK's AppboyNotificationActionUtils: the action buttons of a push; the stand-in
// knows of no action in a push's extras, so none is added.
using Android.Content;
using Android.OS;
using AndroidX.Core.App;

namespace Com.Appboy.Push
{
    public static class AppboyNotificationActionUtils
    {
        public static void AddNotificationActions(Context context, NotificationCompat.Builder builder, Bundle extras) { }
    }
}
