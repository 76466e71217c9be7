// Stand-in for the engine's Monosyne.Platform.IPlatform: what the platform gives the game (view, input,
// graphics device, device info).
using Monosyne.Device;
using Monosyne.Graphics;
using Monosyne.Input;

namespace Monosyne.Platform
{
    public interface IPlatform
    {
        IGameView GameView { get; }

        ITouchPanel TouchPanel { get; }

        ISoftInput SoftInput { get; }

        IGraphicsDevice GraphicsDevice { get; }

        IDeviceInfo DeviceInfo { get; }
    }
}
