using System.Threading.Tasks;
using Android.Content;

namespace Slots.Android.Common.Badges
{
    /// <summary>
    /// Shows a badge count on the app's launcher icon the way one launcher family expects it.
    /// True means the count was handed to the launcher, so it may be stored.
    /// </summary>
    public interface IBadgeManager
    {
        Task<bool> SetBadgeCount(Context context, ComponentName componentName, int badgeCount);
    }
}
