/*
 * Handles a scheduled local-notification broadcast. It unpacks the message from the intent extras
 * and stops if there is no text or notifications are not enabled in settings. Otherwise it builds
 * a notification that opens the configured activity with the message's bundle. Message texts are
 * used in rotation, and the index of the last shown text is stored in settings. From Android 8.0
 * it also ensures a channel named after the package exists and, for a non-default size, applies a
 * custom expanded layout. The badge is incremented before the notification is posted.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using Monosyne.Ext;
using Slots.Android.Common;
using Slots.Android.Common.Badges;
using Slots.Common.Notifications.Local;

namespace Slots.Android.Notifications
{
    [BroadcastReceiver]
    public sealed class ReminderBroadcastReceiver : BroadcastReceiver
    {
        /// <summary>
        /// Settings key for the index of the last shown text; -1 before any has been shown.
        /// </summary>
        private const string PrevMessageIndex = "PrevMessageIndexLocalNotification";
        private readonly LocalNotificationMessageIndexProvider _indexProvider = new LocalNotificationMessageIndexProvider();

        public override void OnReceive(Context context, Intent intent)
        {
            var message = intent.Extras.ToNotificationMessage();

            // Nothing is shown for a missing message or one with no texts.
            if(message == null ||
               message.Messages.Length == 0)
            {
                return;
            }

            var storage = SettingsStorage.GetStorage(context);
            // A missing setting counts as disabled.
            var enabled = storage.Get("NotificationsEnabled", false);
			if(!enabled)
			{
				return;
			}

            var bundle = message.ToBundle();
            var resultIntentClassName = NotificationConstants.GetNotificationIntentClass(context);

            var notifyIntent = new Intent();
            notifyIntent.SetClassName(context, resultIntentClassName);
            notifyIntent.PutExtras(bundle);

            // Drawable resource name, switched to a white variant on Android 5.0 and 5.1.
            var icon = "icon";

			if(Build.VERSION.SdkInt == BuildVersionCodes.Lollipop ||
			   Build.VERSION.SdkInt == BuildVersionCodes.LollipopMr1)
			{
				icon = "icon_white";
			}

			// GetIdentifier looks the drawable up by name; it returns 0 when no such resource
			// exists.
			var iconHandler = context.Resources.GetIdentifier(icon, "drawable", context.PackageName);
            // Request code 0 with UpdateCurrent means reminders share one PendingIntent, whose
            // extras are replaced by the latest message's.
            var pendingIntent = PendingIntent.GetActivity(context, 0, notifyIntent, PendingIntentFlags.UpdateCurrent);
            var manager = (NotificationManager)context.GetSystemService(Context.NotificationService);

            // Advances the rotation and saves the new index before the notification is built.
            var currentMessageText = GetCurrentMessageText(storage, message);

            var style = new Notification.BigTextStyle()
                .SetBigContentTitle(message.Title)
                .BigText(currentMessageText);

            var builder = new Notification.Builder(context)
                .SetSmallIcon(iconHandler)
                .SetContentIntent(pendingIntent)
                .SetDefaults(NotificationDefaults.Sound | NotificationDefaults.Vibrate)
                .SetContentTitle(message.Title)
                .SetContentText(currentMessageText)
                .SetStyle(GetNotificationStyle(message, currentMessageText))
                .SetAutoCancel(true);

            // Notification channels are required from Android 8.0.
            if((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.O)
            {
                var channelId = context.PackageName;
                // The channel ID is the package name, so the channel is created once and reused
                // afterwards.
                var channel = manager.GetNotificationChannel(channelId);

                if(channel == null)
                {
                    channel = new NotificationChannel(channelId, "Lantavex Casino", NotificationImportance.High);
                    channel.EnableVibration(true);
                    channel.EnableLights(true);
                    channel.LockscreenVisibility = NotificationVisibility.Public;
                    manager.CreateNotificationChannel(channel);
                }

                // Disposes only the managed wrapper; the channel stays registered with the system.
                channel?.Dispose();

                builder.SetChannelId(channelId);
            }

            var notification = builder.Build();

            // The custom layout is applied only from Android 8.0 and only when a non-default size
            // is requested.
            if(message.CustomMessageSize != CustomMessageSize.Default &&
               (int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.O)
            {
                SetCustomizableNotification(context, notification, message);
            }

            // The increment returns before the badge is updated.
            BadgeService.GetInstance(context).IncrementBadgeCount();

            // The ID comes from the current ticks cast to int, so successive reminders normally
            // get different IDs and stack rather than replace each other.
            manager.Notify((int)DateTime.Now.Ticks, notification);
        }

        private string GetCurrentMessageText(SettingsStorage settingsStorage, LocalNotificationMessage message)
        {
            // -1 means no text has been shown yet.
            var prevMessageIndex = settingsStorage.Get(PrevMessageIndex, -1);
            var currentMessageIndex = _indexProvider.GetNextIndex(message, prevMessageIndex);

            settingsStorage.Put(PrevMessageIndex, currentMessageIndex);

            return message.Messages[currentMessageIndex];
        }

        /// <summary>
        /// Big-text style shows the full selected text when the notification is expanded.
        /// </summary>
        private Notification.Style GetNotificationStyle(LocalNotificationMessage message, string currentMessageText)
        {
            var style = new Notification.BigTextStyle()
                .SetBigContentTitle(message.Title)
                .BigText(currentMessageText);

            return style;
        }

        private void SetCustomizableNotification(Context context, Notification notification, LocalNotificationMessage message)
        {
            // The image drawable is found by the message's resource name. If no bitmap results,
            // the layout is used without an image.
            var contentHandler = context.Resources.GetIdentifier(message.CustomMessageContentName, "drawable", context.PackageName);
            // The layout is named by the size's String() value and replaces the expanded view.
            notification.BigContentView = GetContentView(context, BitmapFactory.DecodeResource(context.Resources, contentHandler), message.CustomMessageSize.String());
            // Vibration is added to the notification's existing defaults.
            notification.Defaults |= NotificationDefaults.Vibrate;
        }

        private RemoteViews GetContentView(Context context, Bitmap image, string layoutName)
        {
            var layoutHandler = context.Resources.GetIdentifier(layoutName, "layout", context.PackageName);
            var contentView = new RemoteViews(context.PackageName, layoutHandler);

            if(image != null)
            {
                // The image goes into the view whose ID is named "background" in the chosen
                // layout.
                var imageHandler = context.Resources.GetIdentifier("background", "id", context.PackageName);
                contentView.SetImageViewBitmap(imageHandler, image);
            }

            return contentView;
        }
    }
}
