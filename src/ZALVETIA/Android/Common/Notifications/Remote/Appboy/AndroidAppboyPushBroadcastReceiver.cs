/*
 * Handles push intents scoped to the app's own package. A push-received intent is only logged, and
 * is dropped early if it is an uninstall-tracking push. A notification-opened intent is sent to
 * the Appboy utility, which routes the user. Any other action is logged and ignored.
 */
using Android.Content;
using Com.Appboy.Push;
using XLog;

namespace ZALVETIA.Android.Common.Notifications.Remote.Appboy
{
	[BroadcastReceiver(Name = "brivarix.android.common.notifications.remote.appboy.AndroidAppboyPushBroadcastReceiver")]
	public class AndroidAppboyPushBroadcastReceiver : BroadcastReceiver
	{
		protected static readonly Logger Log = LogManager.Default.GetLogger(nameof(AndroidAppboyPushBroadcastReceiver));

		public override void OnReceive(Context context, Intent intent)
		{
			var packageName = context.PackageName;
			// The action names include the package name, so for a package named "a.b" the received
			// action is "a.b.intent.APPBOY_PUSH_RECEIVED".
			var pushReceivedAction = $"{packageName}.intent.APPBOY_PUSH_RECEIVED";
			var notificationOpenAction = $"{packageName}.intent.APPBOY_NOTIFICATION_OPENED";
			var action = intent.Action;

			Log.Debug($"Received intent with action {action}");

			// Calling Equals on the built string means a null action fails both checks and reaches
			// the final else branch.
			if (pushReceivedAction.Equals(action))
			{
				Log.Debug("Received push notification.");

				if (AppboyNotificationUtils.IsUninstallTrackingPush(intent.Extras))
				{
					Log.Debug("Got uninstall tracking push");
					return;
				}
			}
			else if (notificationOpenAction.Equals(action))
			{
				AppboyNotificationUtils.RouteUserWithNotificationOpenedIntent(context, intent);
				return;
			}
			else
			{
				Log.Debug($"Ignoring intent with unsupported action {action}");
			}
		}
	}
}
