namespace Slots.Common.DeviceInfo
{
    /// <summary>
    /// Which build of the client talks to the servers.
    /// </summary>
    public enum ClientType
    {
        ClientTypeBrivaRixAndroidStandaloneGoogle,
        ClientTypeBrivaRixAndroidStandaloneSocial,
        ClientTypeBrivaRixAndroidOneconnect
    }
}
