/*
 * Identifies the platform that hosts the game under automation tests, each with a fixed integer
 * value.
 */
namespace BrivaRix.AutomationTests
{
    public enum HostingPlatform
    {
        Win32 = 0,
        UWP = 1,
        Android = 2,
        IOS = 3,
        Win32LocalHost = 4
    }
}
