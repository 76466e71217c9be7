using Android.Content;

namespace Slots.Android.Common.Badges.Helpers
{
    /// <summary>
    /// Tells whether a broadcast would reach any receiver, so that a launcher's badge intent is only sent where a
    /// launcher listens for it.
    /// </summary>
    public static class BroadcastResolver
    {
        public static bool CanResolve(Context context, Intent intent)
        {
            var receivers = context.PackageManager.QueryBroadcastReceivers(intent, 0);
            return receivers != null && receivers.Count > 0;
        }
    }
}
