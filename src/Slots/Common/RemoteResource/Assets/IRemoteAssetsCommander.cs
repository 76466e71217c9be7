using Slots.Common.RemoteResource.Assets.Model;

namespace Slots.Common.RemoteResource.Assets
{
    /// <summary>
    /// Knows which asset packages are on the device.
    /// </summary>
    public interface IRemoteAssetsCommander
    {
        bool IsDownloaded(RemoteAssetsType type);
    }
}
