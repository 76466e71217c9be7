// Stand-in for the engine's device context: holds the states set on it; nothing is drawn.
using Monosyne.Graphics.States;

namespace Monosyne.Graphics
{
    public class DeviceContext : IDeviceContext
    {
        public RasterizerContext RasterizerContext { get; set; }

        public ProjectionState ProjectionState { get; set; }
    }
}
