using System.Threading.Tasks;
using Slots.Common.RemoteResource.Assets.Model;

namespace Slots.Common.RemoteResource.Assets
{
    /// <summary>
    /// Downloads the assets of a screen (the ui control T) of a package only when they are first needed; the
    /// id tells one machine's assets from another's.
    /// </summary>
    public interface IRemoteLazyAssetsCommander
    {
        bool IsDownloadedUiControl<T>(RemoteAssetsType type, int id);

        /// <summary>Starts the download; completes when the assets are on the device.</summary>
        Task Preload<T>(RemoteAssetsType type, int id);
    }
}
