/*
 * Fields shared by the iOS, Android and Windows login-tracking bodies. These bodies derive from
 * this class and use its copy constructor to take the values from one shared instance.
 */
namespace UserService.API.InstallationTrackingService.Models
{
    // NOTE: when you edit this class, make sure that you also have edited the clone constructor to reflect your changes
    public class TrackLoginRequestBody
    {
        public string idForAdvertiser;
        public string link;
        public string linkType;
        public string clientType;
        public string guid;
        public string deviceManufacturerName;
        public string deviceModelName;
        public string deviceName;
        public string osVersion;
        public string osName;
        public string carrier;
        public string appsflyerId;
        public string ouid;
        public string clientTime;
        /// <summary>
        /// Nullable, so a body can leave the Wi-Fi state unset instead of sending false.
        /// </summary>
        public bool? wifi;
        
        public TrackLoginRequestBody()
        {
        }
        
        /// <summary>
        /// Copies each field by hand. A field missing here stays at its default in every platform
        /// body built from common parameters, and a null argument throws NullReferenceException.
        /// </summary>
        public TrackLoginRequestBody(TrackLoginRequestBody clone)
        {
            idForAdvertiser = clone.idForAdvertiser;
            link = clone.link;
            linkType = clone.linkType;
            clientType = clone.clientType;
            guid = clone.guid;
            deviceManufacturerName = clone.deviceManufacturerName;
            deviceModelName = clone.deviceModelName;
            deviceName = clone.deviceName;
            osVersion = clone.osVersion;
            osName = clone.osName;
            carrier = clone.carrier;
            appsflyerId = clone.appsflyerId;
            ouid = clone.ouid;
            clientTime = clone.clientTime;
            wifi = clone.wifi;
        }
    }
}
