// Stand-in for the engine's Monosyne.Platform.IPlatform: what the platform gives the game (view, input,
// graphics device, device info, files and the packages' files) and the threads it runs work on.
using Monosyne.Device;
using Monosyne.Graphics;
using Monosyne.Input;
using Monosyne.Storage;
using Monosyne.Threading;

namespace Monosyne.Platform
{
    public interface IPlatform
    {
        IGameView GameView { get; }

        ITouchPanel TouchPanel { get; }

        ISoftInput SoftInput { get; }

        IGraphicsDevice GraphicsDevice { get; }

        IDeviceInfo DeviceInfo { get; }

        IFileSystem FileSystem { get; }

        /// <summary>Opens the file entryName of the package (a zip) packageFileName; a missing one throws FileNotFoundException.</summary>
        PackageEntryStream GetPackageStorageStream(string packageFileName, string entryName);

        /// <summary>The frame loop's thread.</summary>
        IThreadEnvironment GameThreadEnvironment { get; }

        /// <summary>The platform's main (UI) thread.</summary>
        IThreadEnvironment MainThreadEnvironment { get; }
    }
}
