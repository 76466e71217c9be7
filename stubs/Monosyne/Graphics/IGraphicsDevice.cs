// Stand-in for the engine's Monosyne.Graphics.IGraphicsDevice: the graphics device and its immediate context.
namespace Monosyne.Graphics
{
    public interface IGraphicsDevice
    {
        DeviceContext ImmediateContext { get; }
    }
}
