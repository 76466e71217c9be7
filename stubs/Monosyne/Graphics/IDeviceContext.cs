// Stand-in for the engine's Monosyne.Graphics.IDeviceContext: the drawing context's current states.
using Monosyne.Graphics.States;

namespace Monosyne.Graphics
{
    public interface IDeviceContext
    {
        RasterizerContext RasterizerContext { get; }

        ProjectionState ProjectionState { get; }
    }
}
