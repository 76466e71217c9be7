/*
 * Declares one string constant tied to a custom notification background.
 */
namespace BrivaRix.Android.Common.Notifications
{
    internal class AppboyCustomFieldConstants
    {
        public const string AppboyCustomNotificationBackground = "ab_sbg";
    }
}
