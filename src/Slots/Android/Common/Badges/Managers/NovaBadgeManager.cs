/*
 * Sets the badge by inserting the count into a launcher content provider, running the insert on a
 * thread-pool thread. The result is true whenever the insert returns. An exception from it reaches
 * the caller through the awaited task.
 */
using System.Threading.Tasks;
using Android.Content;
using Android.Net;
using XLog;

namespace Slots.Android.Common.Badges.Managers
{
    public class NovaBadgeManager : IBadgeManager
    {
        private const string ContentUri = "content://com.teslacoilsw.notifier/unread_count";
        private const string Count = "count";
        private const string Tag = "tag";

        public async Task<bool> SetBadgeCount(Context context, ComponentName componentName, int badgeCount)
        {
            return await Task.Run(() =>
            {
                var contentValues = new ContentValues();

                // The tag identifies the component as "package/class", for example
                // "com.example/com.example.MainActivity".
                contentValues.Put(Tag, $"{componentName.PackageName}/{componentName.ClassName}");
                contentValues.Put(Count, badgeCount);

                context.ContentResolver.Insert(Uri.Parse(ContentUri), contentValues);
                return true;
            });
        }
    }
}
