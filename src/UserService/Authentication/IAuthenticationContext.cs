/*
 * Device fields shared by every platform context; all are settable because the base provider
 * assigns them after the platform subclass creates the object.
 */
namespace UserService.Authentication
{
    public interface IAuthenticationContext
    {
        string IdForAdvertiser { get; set; }
        string Guid { get; set; }
        string DeviceManufacturerName { get; set; }
        string DeviceModelName { get; set; }
        string DeviceName { get; set; }
        string OsName { get; set; }
        string OsVersion { get; set; }
        string Carrier { get; set; }
        string OpenUdid { get; set; }
        bool? Wifi { get; set; }
    }
}
