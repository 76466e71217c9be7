using System.Threading.Tasks;
using Android.Content;

namespace Slots.Android.Common.Badges
{
    /// <summary>
    /// Sets the app icon's badge count through one launcher family's own protocol. True when the launcher took
    /// the count, so that it may be stored.
    /// </summary>
    public interface IBadgeManager
    {
        Task<bool> SetBadgeCount(Context context, ComponentName componentName, int badgeCount);
    }
}
