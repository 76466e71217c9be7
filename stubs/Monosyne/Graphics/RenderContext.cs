// Stand-in for the engine's Monosyne.Graphics.RenderContext: what nodes draw with; it gives the device context.
namespace Monosyne.Graphics
{
    public class RenderContext
    {
        public RenderContext(IDeviceContext deviceContext)
        {
            DeviceContext = deviceContext;
        }

        public IDeviceContext DeviceContext { get; }
    }
}
