using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Uri = Android.Net.Uri;

namespace Slots.Android.Common.Badges.Managers
{
    /// <summary>
    /// Calls the ZTE launcher's unread-count provider on a worker thread with the count and the
    /// launch component. Errors reach BadgeService's handler.
    /// </summary>
    public class ZteBadgeManager : IBadgeManager
    {
        private const string ContentUri = "content://com.android.launcher3.cornermark.unreadbadge";
        private const string Method = "setAppUnreadCount";
        private const string Count = "app_badge_count";
        private const string Component = "app_badge_component_name";

        public Task<bool> SetBadgeCount(Context context, ComponentName componentName, int badgeCount)
        {
            return Task.Run(() =>
            {
                var extras = new Bundle();
                extras.PutInt(Count, badgeCount);
                extras.PutString(Component, componentName.FlattenToString());
                context.ContentResolver.Call(Uri.Parse(ContentUri), Method, null, extras);
                return true;
            });
        }
    }
}
