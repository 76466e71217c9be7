// Stands in for the Appboy (Braze) SDK's AppboyNotificationUtils: fills a push's notification from the push's
// extras ("t" its title, "a" its text, "uri" its deep link) and opens the app when a notification is tapped.
// Of the push payload the stand-in knows only those keys: the setters of other parts leave the builder as it is.
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.Core.App;
using Com.Appboy.Configuration;

namespace Com.Appboy.Push
{
    public static class AppboyNotificationUtils
    {
        private const string TitleKey = "t";
        private const string ContentKey = "a";
        private const string UriKey = "uri";

        public static void SetSmallIcon(AppboyConfigurationProvider provider, NotificationCompat.Builder builder) =>
            builder.SetSmallIcon(provider.SmallNotificationIconResourceId);

        public static void SetTitleIfPresent(AppboyConfigurationProvider provider, NotificationCompat.Builder builder, Bundle extras)
        {
            if (extras?.GetString(TitleKey) is string title)
                builder.SetContentTitle(title);
        }

        public static void SetContentIfPresent(AppboyConfigurationProvider provider, NotificationCompat.Builder builder, Bundle extras)
        {
            if (extras?.GetString(ContentKey) is string content)
                builder.SetContentText(content);
        }

        public static void SetTickerIfPresent(NotificationCompat.Builder builder, Bundle extras)
        {
            if (extras?.GetString(TitleKey) is string title)
                builder.SetTicker(title);
        }

        /// <summary>Tapping the notification broadcasts the app's APPBOY_NOTIFICATION_OPENED intent with the push's extras.</summary>
        public static void SetContentIntentIfPresent(Context context, NotificationCompat.Builder builder, Bundle extras)
        {
            var opened = new Intent(context.PackageName + ".intent.APPBOY_NOTIFICATION_OPENED");
            if (extras != null)
                opened.PutExtras(extras);
            builder.SetContentIntent(PendingIntent.GetBroadcast(context, 0, opened, PendingIntentFlags.UpdateCurrent));
        }

        public static void SetSoundIfPresentAndSupported(NotificationCompat.Builder builder, Bundle extras) { }

        public static void SetSummaryTextIfPresentAndSupported(NotificationCompat.Builder builder, Bundle extras) { }

        public static void SetPriorityIfPresentAndSupported(NotificationCompat.Builder builder, Bundle extras) { }

        public static void SetAccentColorIfPresentAndSupported(AppboyConfigurationProvider provider, NotificationCompat.Builder builder, Bundle extras) { }

        public static void SetCategoryIfPresentAndSupported(NotificationCompat.Builder builder, Bundle extras) { }

        public static void SetVisibilityIfPresentAndSupported(NotificationCompat.Builder builder, Bundle extras) { }

        public static void SetPublicVersionIfPresentAndSupported(Context context, AppboyConfigurationProvider provider, NotificationCompat.Builder builder, Bundle extras) { }

        /// <summary>The stand-in's pushes carry no uninstall tracking marker.</summary>
        public static bool IsUninstallTrackingPush(Bundle extras) => false;

        /// <summary>Opens the push's deep link, or else the app.</summary>
        public static void RouteUserWithNotificationOpenedIntent(Context context, Intent intent)
        {
            var uri = intent.Extras?.GetString(UriKey);
            var target = string.IsNullOrEmpty(uri)
                ? context.PackageManager.GetLaunchIntentForPackage(context.PackageName)
                : new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri));
            if (target != null)
                context.StartActivity(target.AddFlags(ActivityFlags.NewTask));
        }
    }
}
