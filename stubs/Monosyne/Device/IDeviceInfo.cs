// Stand-in for the engine's Monosyne.Device.IDeviceInfo: what the platform tells of the device.
namespace Monosyne.Device
{
    public interface IDeviceInfo
    {
        string Model { get; }

        string Manufacturer { get; }

        /// <summary>The device's memory in bytes.</summary>
        ulong TotalMemory { get; }
    }
}
