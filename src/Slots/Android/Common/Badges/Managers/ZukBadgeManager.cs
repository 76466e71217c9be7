using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Uri = Android.Net.Uri;

namespace Slots.Android.Common.Badges.Managers
{
    /// <summary>
    /// Calls the ZUK launcher's badge provider on a worker thread. Errors reach BadgeService's
    /// handler.
    /// </summary>
    public class ZukBadgeManager : IBadgeManager
    {
        private const string ContentUri = "content://com.android.badge/badge";
        private const string Method = "setAppBadgeCount";
        private const string Count = "app_badge_count";

        public Task<bool> SetBadgeCount(Context context, ComponentName componentName, int badgeCount)
        {
            return Task.Run(() =>
            {
                var extras = new Bundle();
                extras.PutInt(Count, badgeCount);
                context.ContentResolver.Call(Uri.Parse(ContentUri), Method, null, extras);
                return true;
            });
        }
    }
}
