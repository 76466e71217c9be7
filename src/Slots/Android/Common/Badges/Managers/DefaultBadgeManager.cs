using System.Threading.Tasks;
using Android.Content;

namespace Slots.Android.Common.Badges.Managers
{
    /// <summary>
    /// A launcher with no badge count protocol: the icon's badge follows the notifications shown, so no count is
    /// set and none is stored.
    /// </summary>
    public class DefaultBadgeManager : IBadgeManager
    {
        public Task<bool> SetBadgeCount(Context context, ComponentName componentName, int badgeCount)
        {
            return Task.FromResult(false);
        }
    }
}
