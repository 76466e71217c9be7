/*
 * Synchronous device reads shared across platforms; the base provider calls each of them once,
 * when it first builds a context.
 */
namespace UserService.Authentication
{
    public interface IDeviceInfoProvider
    {
        string GetManufacturer();
        string GetModel();
        string GetName();
        string GetOsName();
        string GetOsVersion();
        string GetCarrier();
        string GetOpenUdid();
        bool IsWifiNetwork();
    }
}
