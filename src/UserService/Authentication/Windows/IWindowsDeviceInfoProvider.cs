/*
 * Windows device info source adding the Udid read.
 */
namespace UserService.Authentication.Windows
{
    public interface IWindowsDeviceInfoProvider : IDeviceInfoProvider
    {
        string GetUdid();
    }
}
