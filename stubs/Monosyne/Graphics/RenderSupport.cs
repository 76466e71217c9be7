// Stand-in for the engine's Monosyne.Graphics.RenderSupport: the game's shared drawing helpers (blend states,
// effects) and its default projection.
using Monosyne.Graphics.Effects;
using Monosyne.Graphics.States;

namespace Monosyne.Graphics
{
    public class RenderSupport
    {
        public RenderSupport()
        {
            EffectFactory = new EffectFactory(this);
        }

        public BlendStatesManager BlendStatesManager { get; } = new BlendStatesManager();

        public EffectFactory EffectFactory { get; }

        /// <summary>The projection nodes without their own are drawn and laid out with.</summary>
        public ProjectionState DefaultProjectionState { get; set; }
    }
}
