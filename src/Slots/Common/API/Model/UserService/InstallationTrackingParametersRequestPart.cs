/*
 * Collects device and installation identifiers as strings for a tracking request; each one stays
 * null until it is set.
 */
namespace Slots.Common.API.Model.UserService
{
    public class InstallationTrackingParametersRequestPart
    {
        public string advertiserId { get; set; }
        public string androidId { get; set; }
        public string guid { get; set; }
        public string macAddress { get; set; }
        public string udid { get; set; }
    }
}
