// Stand-in for the engine's Monosyne.Graphics.RenderContext: what nodes draw with; it gives the device context, the batch
// states and the batches.
using Monosyne.Graphics.Batchers;

namespace Monosyne.Graphics
{
    public class RenderContext
    {
        public RenderContext(IDeviceContext deviceContext)
        {
            DeviceContext = deviceContext;
        }

        public IDeviceContext DeviceContext { get; }

        public BatchStateManager BatchStateManager { get; } = new BatchStateManager();

        public QuadBatch QuadBatch { get; } = new QuadBatch();

        public VertexBasedQuadBatch VertexBasedQuadBatch { get; } = new VertexBasedQuadBatch();
    }
}
