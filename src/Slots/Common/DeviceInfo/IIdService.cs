using Slots.Common.API.Model.UserService;

namespace Slots.Common.DeviceInfo
{
    /// <summary>
    /// The ids the device is known by to the servers.
    /// </summary>
    public interface IIdService
    {
        /// <summary>
        /// Writes the device's ids into a login request.
        /// </summary>
        void InitializeAuthRequest(InstallationTrackingParametersRequestPart request);

        string GetUdid();

        string GetNativeUdid();
    }
}
