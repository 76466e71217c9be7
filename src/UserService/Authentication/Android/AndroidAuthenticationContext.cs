/*
 * Settable Android device identity record: the Android provider sets AndroidId, Imei and
 * SerialNumber when it creates it, and the base provider then writes every shared field onto the
 * same instance.
 */
namespace UserService.Authentication.Android
{
    public class AndroidAuthenticationContext : IAndroidAuthenticationContext
    {
        public string AndroidId { get; set; }
        public string Imei { get; set; }
        public string SerialNumber { get; set; }
        public string IdForAdvertiser { get; set; }
        public string Guid { get; set; }
        public string DeviceManufacturerName { get; set; }
        public string DeviceModelName { get; set; }
        public string DeviceName { get; set; }
        public string OsName { get; set; }
        public string OsVersion { get; set; }
        public string Carrier { get; set; }
        public string OpenUdid { get; set; }
        /// <summary>
        /// Nullable to match the shared interface, though the base provider always fills it from a
        /// plain bool reading.
        /// </summary>
        public bool? Wifi { get; set; }
    }
}
