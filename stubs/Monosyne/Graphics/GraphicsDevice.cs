// Stand-in for the engine's graphics device: no GPU, only the immediate context's states.
namespace Monosyne.Graphics
{
    public class GraphicsDevice : IGraphicsDevice
    {
        public DeviceContext ImmediateContext { get; } = new DeviceContext();
    }
}
