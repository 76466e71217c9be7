/*
 * iOS device info source adding the vendor identifier read.
 */
namespace UserService.Authentication.Ios
{
    public interface IIosDeviceInfoProvider : IDeviceInfoProvider
    {
        string GetVendorIdentifier();
    }
}
