/*
 * Sets the badge by broadcasting a counter intent that carries the target component's package,
 * class and count. The broadcast is sent only when some receiver can resolve the intent. The task
 * completes synchronously, with a result that tells whether it was sent.
 */
using System.Threading.Tasks;
using Android.Content;
using Slots.Android.Common.Badges.Helpers;

namespace Slots.Android.Common.Badges.Managers
{
    public class AdwBadgeManager : IBadgeManager
    {
        private const string IntentAction = "org.adw.launcher.counter.SEND";
        private const string PackageName = "PNAME";
        private const string ClassName = "CNAME";
        private const string Count = "COUNT";

        public Task<bool> SetBadgeCount(Context context, ComponentName componentName, int badgeCount)
        {
            var intent = new Intent(IntentAction);
            intent.PutExtra(PackageName, componentName.PackageName);
            intent.PutExtra(ClassName, componentName.ClassName);
            intent.PutExtra(Count, badgeCount);

            // False means no receiver is installed, and BadgeService then keeps the stored count
            // unchanged.
            if(BroadcastResolver.CanResolve(context, intent))
            {
                context.SendBroadcast(intent);
                return Task.FromResult(true);
            }

            return Task.FromResult(false);
        }
    }
}
