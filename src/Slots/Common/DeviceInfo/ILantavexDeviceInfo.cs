namespace Slots.Common.DeviceInfo
{
    /// <summary>
    /// What the game knows of the device it runs on.
    /// </summary>
    public interface ILantavexDeviceInfo
    {
        string OsName { get; }

        string ApplicationVersion { get; }

        string DeviceUniqueIdentifier { get; }

        string SystemArchitecture { get; }

        string MacAddress { get; }

        PlatformType PlatformType { get; }

        /// <summary>
        /// The platform's name as the user service knows it.
        /// </summary>
        string UserServicePlatform { get; }

        /// <summary>
        /// The store this build is sold in.
        /// </summary>
        string MarketType { get; }

        ClientType StandaloneClientType { get; }

        ClientType SocialNetworkClientType { get; }

        ClientType OneConnectClientType { get; }

        /// <summary>
        /// The advertising id; empty when the device gives none.
        /// </summary>
        string GetAdvertisingId();
    }
}
