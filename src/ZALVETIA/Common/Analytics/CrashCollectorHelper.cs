using Core.Crashes;

namespace ZALVETIA.Common.Analytics
{
    /// <summary>
    /// Puts the id of the user who logged in last into the crash being collected.
    /// </summary>
    public static class CrashCollectorHelper
    {
        /// <summary>
        /// Set by the login when a user logs in.
        /// </summary>
        public static string LastLoginUserId { get; set; }

        public static void SetLastLoginUserId()
        {
            CrashCollector.Current.SetUserId(LastLoginUserId);
        }
    }
}
