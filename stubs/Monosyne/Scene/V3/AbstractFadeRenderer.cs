// Stand-in for the engine's Monosyne.Scene.V3.AbstractFadeRenderer: draws a fade node's dimming; nothing is drawn.
namespace Monosyne.Scene.V3
{
    public abstract class AbstractFadeRenderer
    {
    }
}
