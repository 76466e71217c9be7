/*
 * Windows login-tracking body: the shared fields plus a udid. The second constructor copies the
 * common fields first, then sets the udid.
 */
namespace UserService.API.InstallationTrackingService.Models
{
    public class TrackWindowsLoginRequestBody : TrackLoginRequestBody
    {
        public string udid;
        
        public TrackWindowsLoginRequestBody()
        {
        }
        
        public TrackWindowsLoginRequestBody(string udid, TrackLoginRequestBody commonParameters)
            : base(commonParameters)
        {
            this.udid = udid;
        }
    }
}
