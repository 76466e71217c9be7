/*
 * Sets the badge through a badge-count-update broadcast carrying the count, the package name and
 * the activity class name of the component. Sending happens only when a receiver resolves the
 * intent, and the synchronous result reports whether that happened.
 */
using System.Threading.Tasks;
using Android.Content;
using Slots.Android.Common.Badges.Helpers;

namespace Slots.Android.Common.Badges.Managers
{
    public class AsusBadgeManager : IBadgeManager
    {
        private const string IntentAction = "android.intent.action.BADGE_COUNT_UPDATE";
        private const string IntentExtraBadgeCount = "badge_count";
        private const string IntentExtraPackageName = "badge_count_package_name";
        private const string IntentExtraActivityName = "badge_count_class_name";
        private const string IntentExtraBadgeVipCount = "badge_vip_count";

        public Task<bool> SetBadgeCount(Context context, ComponentName componentName, int badgeCount)
        {
            var intent = new Intent(IntentAction);
            intent.PutExtra(IntentExtraBadgeCount, badgeCount);
            intent.PutExtra(IntentExtraPackageName, componentName.PackageName);
            intent.PutExtra(IntentExtraActivityName, componentName.ClassName);
            // A second count extra, always sent as zero.
            intent.PutExtra(IntentExtraBadgeVipCount, 0);

            // When nothing installed handles this action, false is returned and BadgeService does
            // not save the count.
            if (BroadcastResolver.CanResolve(context, intent))
            {
                context.SendBroadcast(intent);
                return Task.FromResult(true);
            }

            return Task.FromResult(false);
        }
    }
}
