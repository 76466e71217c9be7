/*
 * Platform kinds; Android is the only member, with value 0.
 */
namespace Slots.Common.DeviceInfo
{
    public enum PlatformType
    {
        Android
    }
}
