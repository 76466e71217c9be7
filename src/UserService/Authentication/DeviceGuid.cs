/*
 * Object stored under the configured storage key to hold the device GUID string.
 */
namespace UserService.Authentication
{
    public class DeviceGuid
    {
        public string Value { get; set; }

        public DeviceGuid(string value)
        {
            Value = value;
        }
    }
}
