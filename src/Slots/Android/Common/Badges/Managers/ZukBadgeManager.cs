using System.Threading.Tasks;
using Android.Content;
using Slots.Android.Common.Badges.Helpers;

namespace Slots.Android.Common.Badges.Managers
{
    /// <summary>
    /// Sends the count as the badge count update broadcast, as on Asus launchers. When no receiver handles it,
    /// nothing is sent and false is returned, so the count is not stored.
    /// </summary>
    public class ZukBadgeManager : IBadgeManager
    {
        private const string IntentAction = "android.intent.action.BADGE_COUNT_UPDATE";
        private const string IntentExtraBadgeCount = "badge_count";
        private const string IntentExtraPackageName = "badge_count_package_name";
        private const string IntentExtraActivityName = "badge_count_class_name";

        public Task<bool> SetBadgeCount(Context context, ComponentName componentName, int badgeCount)
        {
            var intent = new Intent(IntentAction);
            intent.PutExtra(IntentExtraBadgeCount, badgeCount);
            intent.PutExtra(IntentExtraPackageName, componentName.PackageName);
            intent.PutExtra(IntentExtraActivityName, componentName.ClassName);

            if (BroadcastResolver.CanResolve(context, intent))
            {
                context.SendBroadcast(intent);
                return Task.FromResult(true);
            }

            return Task.FromResult(false);
        }
    }
}
