// Stand-in for the engine's Monosyne.Graphics.States.BlendStatesManager: the shared blend states.
namespace Monosyne.Graphics.States
{
    public class BlendStatesManager
    {
        public BlendState AlphaBlend { get; } = new BlendState("AlphaBlend");

        public BlendState NonPremultAlphaBlend { get; } = new BlendState("NonPremultAlphaBlend");
    }
}
