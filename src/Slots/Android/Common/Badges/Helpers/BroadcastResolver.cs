using Android.Content;

namespace Slots.Android.Common.Badges.Helpers
{
    public static class BroadcastResolver
    {
        /// <summary>
        /// True when some installed receiver takes the intent, so a broadcast of it is heard.
        /// </summary>
        public static bool CanResolve(Context context, Intent intent)
        {
            var receivers = context.PackageManager.QueryBroadcastReceivers(intent, 0);
            return receivers != null && receivers.Count > 0;
        }
    }
}
