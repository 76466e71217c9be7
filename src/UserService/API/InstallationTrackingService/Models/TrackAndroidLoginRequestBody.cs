/*
 * Android login-tracking body: the shared fields plus three device identifiers. The second
 * constructor copies the common fields from an existing instance and then sets the
 * Android-specific ones.
 */
namespace UserService.API.InstallationTrackingService.Models
{
    public class TrackAndroidLoginRequestBody : TrackLoginRequestBody
    {
        public string androidId;
        public string imei;
        public string serialNumber;
        
        public TrackAndroidLoginRequestBody()
        {
        }

        public TrackAndroidLoginRequestBody(string androidId, string imei, string serialNumber, TrackLoginRequestBody commonParameters)
            :base(commonParameters)
        {
            this.androidId = androidId;
            this.imei = imei;
            this.serialNumber = serialNumber;
        }
    }
}
