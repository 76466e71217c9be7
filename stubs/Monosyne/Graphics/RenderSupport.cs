// Stand-in for the engine's Monosyne.Graphics.RenderSupport: the game's shared drawing helpers and its default
// projection.
using Monosyne.Graphics.States;

namespace Monosyne.Graphics
{
    public class RenderSupport
    {
        public BlendStatesManager BlendStatesManager { get; } = new BlendStatesManager();

        /// <summary>The projection nodes without their own are drawn and laid out with.</summary>
        public ProjectionState DefaultProjectionState { get; set; }
    }
}
