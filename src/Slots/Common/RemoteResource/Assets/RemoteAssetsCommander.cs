using Slots.Common.RemoteResource.Assets.Model;

namespace Slots.Common.RemoteResource.Assets
{
    /// <summary>
    /// The asset packages on the device. No part of this client downloads a package yet, so none is there and
    /// the controls that need one are not shown.
    /// </summary>
    public class RemoteAssetsCommander : IRemoteAssetsCommander
    {
        public bool IsDownloaded(RemoteAssetsType type) => false;
    }
}
