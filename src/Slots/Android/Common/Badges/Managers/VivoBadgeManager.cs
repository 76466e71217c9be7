using System.Threading.Tasks;
using Android.Content;

namespace Slots.Android.Common.Badges.Managers
{
    /// <summary>
    /// Sends the Vivo launcher's notification number broadcast. Vivo takes it without a declared
    /// receiver, so it always counts as handed over.
    /// </summary>
    public class VivoBadgeManager : IBadgeManager
    {
        private const string IntentAction = "launcher.action.CHANGE_APPLICATION_NOTIFICATION_NUM";
        private const string PackageName = "packageName";
        private const string ClassName = "className";
        private const string Count = "notificationNum";

        public Task<bool> SetBadgeCount(Context context, ComponentName componentName, int badgeCount)
        {
            var intent = new Intent(IntentAction);
            intent.PutExtra(PackageName, componentName.PackageName);
            intent.PutExtra(ClassName, componentName.ClassName);
            intent.PutExtra(Count, badgeCount);
            context.SendBroadcast(intent);
            return Task.FromResult(true);
        }
    }
}
