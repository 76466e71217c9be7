/*
 * iOS login-tracking body: the shared fields plus two device identifiers. The second constructor
 * copies the common fields, then sets the iOS ones.
 */
namespace UserService.API.InstallationTrackingService.Models
{
    public class TrackIOSLoginRequestBody : TrackLoginRequestBody
    {
        public string idForVendor;
        public string macAddress;
        
        public TrackIOSLoginRequestBody()
        {
        }
        
        public TrackIOSLoginRequestBody(string idForVendor, string macAddress, TrackLoginRequestBody commonParameters)
            : base(commonParameters)
        {
            this.idForVendor = idForVendor;
            this.macAddress = macAddress;
        }
    }
}
