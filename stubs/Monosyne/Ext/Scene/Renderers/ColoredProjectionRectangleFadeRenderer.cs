// Stand-in for the engine's Monosyne.Ext.Scene.Renderers.ColoredProjectionRectangleFadeRenderer: would draw a fade
// as a rectangle of the colour over the whole projection; nothing is drawn.
using Monosyne.Graphics;
using Monosyne.Scene.V3;

namespace Monosyne.Ext.Scene.Renderers
{
    public class ColoredProjectionRectangleFadeRenderer : AbstractFadeRenderer
    {
        public ColoredProjectionRectangleFadeRenderer(RenderSupport renderSupport, Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }
}
