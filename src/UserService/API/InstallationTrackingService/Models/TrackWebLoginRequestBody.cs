/*
 * Web login-tracking body, with only two fields and no TrackLoginRequestBody base.
 */
namespace UserService.API.InstallationTrackingService.Models
{
    public class TrackWebLoginRequestBody
    {
        public string link;
        public string clientType;
    }
}
