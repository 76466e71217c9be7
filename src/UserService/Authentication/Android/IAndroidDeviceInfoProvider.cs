/*
 * Device info source adding the three Android-specific identifier reads.
 */
namespace UserService.Authentication.Android
{
    public interface IAndroidDeviceInfoProvider : IDeviceInfoProvider
    {
        string GetAndroidId();
        string GetImei();
        string GetSerialNumber();
    }
}
