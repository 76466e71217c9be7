/*
 * Settable iOS context: the iOS provider sets IdForVendor when creating it, and the base provider
 * then assigns the shared fields, including the advertising ID.
 */
namespace UserService.Authentication.Ios
{
    public class IosAuthenticationContext : IIosAuthenticationContext
    {
        public string IdForAdvertiser { get; set; }
        public string IdForVendor { get; set; }
        public string Guid { get; set; }
        public string DeviceManufacturerName { get; set; }
        public string DeviceModelName { get; set; }
        public string DeviceName { get; set; }
        public string OsName { get; set; }
        public string OsVersion { get; set; }
        public string Carrier { get; set; }
        public string OpenUdid { get; set; }
        public bool? Wifi { get; set; }
    }
}
