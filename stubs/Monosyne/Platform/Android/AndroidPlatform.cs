// Stand-in for the engine's Android platform: a game view of the options' screen, a touch panel fed by
// whoever plays the user, and a graphics device that draws nothing, the
// assets of the options' folder. The thread that makes it (the activity's)
// is both its main thread and its game thread: work for either waits for the next frame of the game loop.
using Monosyne.Device;
using Monosyne.Graphics;
using Monosyne.Input;
using Monosyne.Storage;
using Monosyne.Threading;

namespace Monosyne.Platform.Android
{
    public class AndroidPlatform : IPlatform
    {
        public AndroidPlatform(AndroidActivity activity, AndroidPlatformOptions options)
        {
            Activity = activity;
            Options = options;
            GameView = new GameView(options.DisplayMode);
            FileSystem = new FileSystem(options.AssetsDirectory);
            var thread = System.Environment.CurrentManagedThreadId;
            GameThreadEnvironment = new ThreadEnvironment(new FrameLoopSynchronizationContext(thread), thread);
        }

        public AndroidActivity Activity { get; }

        public AndroidPlatformOptions Options { get; }

        public IGameView GameView { get; }

        public ITouchPanel TouchPanel { get; } = new TouchPanel();

        public ISoftInput SoftInput { get; } = new SoftInput();

        public IGraphicsDevice GraphicsDevice { get; } = new GraphicsDevice();

        public IDeviceInfo DeviceInfo { get; } = new AndroidDeviceInfo();

        public IFileSystem FileSystem { get; }

        /// <summary>The packages are files of the assets.</summary>
        public PackageEntryStream GetPackageStorageStream(string packageFileName, string entryName)
        {
            return new PackageEntryStream(FileSystem.AssetStorage.OpenRead(packageFileName), entryName);
        }

        public IThreadEnvironment GameThreadEnvironment { get; }

        public IThreadEnvironment MainThreadEnvironment => GameThreadEnvironment;
    }
}
