/*
 * Builds the notification Android shows for an Appboy push, or suppresses it and forwards its link
 * while pushes are to be handled in the app. The SDK calls CreateNotification. When enabled, that
 * method bumps the badge count and fills a NotificationCompat builder through the Appboy helper
 * utilities. It then replaces the collapsed view with a custom layout and adds an expanded image
 * view when the push carries one. IsEnabled is toggled from outside and is the only state shared
 * between calls.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Com.Appboy;
using Com.Appboy.Configuration;
using Com.Appboy.Push;
using Com.Appboy.Support;
using Slots.Android.Common.Badges;
using Slots.Common.DeepLinks;
using System;
using AndroidX.Core.App;
using XLog;

namespace BrivaRix.Android.Common.Notifications.Remote
{
    public class AndroidAppboyPushNotificationHandler : Java.Lang.Object, IAppboyNotificationFactory
    {
        /// <summary>
        /// Every change is logged, so switching between showing and suppressing notifications can
        /// be followed in the log.
        /// </summary>
        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                _isEnabled = value;
                Log.Info($"IsEnabled = {_isEnabled}");
            }
        }

        private bool _isEnabled = true;

        /// <summary>
        /// Raised only on the disabled path, and only when the push has a non-empty "uri" extra,
        /// which is wrapped as a notification deep link.
        /// </summary>
        public event Action<DeepLinkData> NotificationReceivedInForeground;

        protected static readonly Logger Log = LogManager.Default.GetLogger(nameof(AndroidAppboyPushNotificationHandler));

        public Notification CreateNotification(AppboyConfigurationProvider configProvider, Context context, Bundle notificationExtras, Bundle appboyExtras)
        {
            if (_isEnabled)
            {
                Log.Info("Create and show Appboy notification.");
                
                // Update badge number:
                BadgeService.GetInstance(context).IncrementBadgeCount();

                return CreateCustomNotification(configProvider, context, notificationExtras, appboyExtras);
            }
            else
            {
                Log.Info("Notifications disabled. Do not show Appboy notification.");

                if (notificationExtras != null && notificationExtras.ContainsKey("uri"))
                {
                    // Get "uri" field but do not let the OS to process it, because it may try to open browser instead of the game.
                    string uri = notificationExtras.GetString("uri");
                    
                    if (!string.IsNullOrEmpty(uri))
                    {
                        NotificationReceivedInForeground?.Invoke(new DeepLinkData(uri, DeepLinkSources.Notification));
                    }
                }

                // No notification object goes back to the SDK for this push.
                return null;
            }
        }

        private Notification CreateCustomNotification(AppboyConfigurationProvider configProvider, Context context, Bundle notificationExtras, Bundle appboyExtras)
        {
            // Auto-cancel removes the notification when it is tapped; the channel id must equal
            // the one the push service creates on Android O and later.
            NotificationCompat.Builder notificationBuilder = new NotificationCompat.Builder(context);
            notificationBuilder.SetAutoCancel(true);
            notificationBuilder.SetChannelId("com_appboy_default_notification_channel");
            
            AppboyNotificationUtils.SetSmallIcon(configProvider, notificationBuilder);
            // Title, content, ticker, tap intent and sound are set before the version check, so
            // they are applied even when the method then returns null.
            SetBaseNotificationConfigAPI11(configProvider, context, notificationBuilder, notificationExtras);

            var appVersion = Build.VERSION.SdkInt;
            // Example: SdkInt 14 makes the check true and the method returns null; SdkInt 26 makes
            // it false and the custom views are built.
            if (AppVersionLessAPI16(appVersion))
            {
                return null; // In pre API 16 we don't handle custom views.
            }

            SetBaseNotificationConfigAPI18(context, notificationBuilder, notificationExtras, configProvider);
            return GetCustomizableNotification(context, notificationExtras, appboyExtras, notificationBuilder);
        }

        private bool AppVersionLessAPI16(BuildVersionCodes version)
        {
            // True only for SDK levels 11 through 15; any level below 11 or from 16 up gives
            // false.
            return (int)version >= 11 && (int)version < 16;
        }

        private Notification GetCustomizableNotification(Context context, Bundle notificationExtras, Bundle appboyExtras,
            NotificationCompat.Builder notificationBuilder)
        {
            var image = GetImageByType(appboyExtras, "appboy_image_url");
            // The notification is built first and its ContentView is then overwritten, so the
            // custom layout replaces the builder's collapsed view.
            Notification notification = notificationBuilder.Build();
            notification.ContentView = GetStandardNotificationView(context, notificationExtras, appboyExtras);
            if (image != null)
            {
                // The expanded view is set only when "appboy_image_url" yields a bitmap; otherwise
                // BigContentView is left as the builder produced it.
                notification.BigContentView = GetContentView(context, notificationExtras, image, "custom_notification_big");
            }

            // The OR keeps any defaults the builder already set and adds vibration.
            notification.Defaults |= NotificationDefaults.Vibrate;
            return notification;
        }

        /// <summary>
        /// Returns null when the bundle is null, lacks the key or holds an empty string; otherwise
        /// the string is parsed as a URI and the bitmap comes from AppboyImageUtils.GetBitmap.
        /// </summary>
        private Bitmap GetImageByType(Bundle appboyExtras, string fieldName)
        {
            if (appboyExtras != null && appboyExtras.ContainsKey(fieldName))
            {
                string pictureUrl = appboyExtras.GetString(fieldName);
                if (!string.IsNullOrEmpty(pictureUrl))
                {
                    global::Android.Net.Uri fullImageUri = global::Android.Net.Uri.Parse(pictureUrl);
                    return AppboyImageUtils.GetBitmap(fullImageUri);
                }
            }

            return null;
        }

        private string GetDataFromField(Bundle notificationExtras, string fieldName)
        {
            if (notificationExtras != null && notificationExtras.ContainsKey(fieldName))
            {
                string value = notificationExtras.GetString(fieldName);
                if (!string.IsNullOrEmpty(value))
                {
                    return value;
                }
            }

            // A missing field sets the view's text to empty rather than passing null.
            return string.Empty;
        }

        private global::Android.Widget.RemoteViews GetStandardNotificationView(Context context, Bundle notificationExtras, Bundle appboyExtras)
        {
            var image = GetImageByType(appboyExtras, "ab_sbg");
            // The collapsed view uses the "ab_sbg" image as its background and is the only view
            // that also shows the "a" description text.
            return GetContentView(context, notificationExtras, image, "custom_notification", true);
        }
        
        private global::Android.Widget.RemoteViews GetContentView(Context context, Bundle notificationExtras, Bitmap image, string layoutName, bool withDescription = false)
        {
            // Resource ids are resolved by name in the app's own package, so renaming the layout
            // or the title, app_icon, message or background ids breaks these views.
            int viewLayoutId = context.Resources.GetIdentifier(layoutName, "layout", context.PackageName);
            int viewTitleId = context.Resources.GetIdentifier("title", "id", context.PackageName);
            int viewAppIconId = context.Resources.GetIdentifier("app_icon", "id", context.PackageName);

            var contentView = new global::Android.Widget.RemoteViews(context.PackageName, viewLayoutId);
            contentView.SetTextViewText(viewTitleId, GetDataFromField(notificationExtras, "t"));

            if (withDescription)
            {
                var viewDescriptionId = context.Resources.GetIdentifier("message", "id", context.PackageName);
                contentView.SetTextViewText(viewDescriptionId, GetDataFromField(notificationExtras, "a"));
            }

            if (image != null)
            {
                int viewBackgroundId = context.Resources.GetIdentifier("background", "id", context.PackageName);
                contentView.SetImageViewBitmap(viewBackgroundId, image);
            }

            // The logo is read from the notification extras, not the Appboy extras, and replaces
            // the app_icon image only when present.
            var logo = GetImageByType(notificationExtras, "ab_li");
            if (logo != null)
            {
                Log.Info("Setup custom logo");
                contentView.SetImageViewBitmap(viewAppIconId, logo);
            }
            
            return contentView;
        }

        private void SetBaseNotificationConfigAPI11(AppboyConfigurationProvider provider, Context context,
            NotificationCompat.Builder notificationBuilder, Bundle notificationExtras)
        {
            AppboyNotificationUtils.SetTitleIfPresent(provider, notificationBuilder, notificationExtras);
            AppboyNotificationUtils.SetContentIfPresent(provider, notificationBuilder, notificationExtras);
            AppboyNotificationUtils.SetTickerIfPresent(notificationBuilder, notificationExtras);
            AppboyNotificationUtils.SetContentIntentIfPresent(context, notificationBuilder, notificationExtras);
            AppboyNotificationUtils.SetSoundIfPresentAndSupported(notificationBuilder, notificationExtras);
        }

        /// <summary>
        /// Called only after the version check, so devices below SDK level 16 never get these
        /// settings.
        /// </summary>
        void SetBaseNotificationConfigAPI18(Context context, NotificationCompat.Builder notificationBuilder,
            Bundle notificationExtras, AppboyConfigurationProvider configProvider)
        {
            AppboyNotificationUtils.SetSummaryTextIfPresentAndSupported(notificationBuilder, notificationExtras);
            AppboyNotificationUtils.SetPriorityIfPresentAndSupported(notificationBuilder, notificationExtras);
            AppboyNotificationActionUtils.AddNotificationActions(context, notificationBuilder, notificationExtras);
            AppboyNotificationUtils.SetAccentColorIfPresentAndSupported(configProvider, notificationBuilder, notificationExtras);
            AppboyNotificationUtils.SetCategoryIfPresentAndSupported(notificationBuilder, notificationExtras);
            AppboyNotificationUtils.SetVisibilityIfPresentAndSupported(notificationBuilder, notificationExtras);
            AppboyNotificationUtils.SetPublicVersionIfPresentAndSupported(context, configProvider, notificationBuilder, notificationExtras);
        }
    }
}
