// Stand-in for the engine's Monosyne.Ext.Scene.FadeWidgetNode: a node that dims what lies under it over the
// rectangle FadeRectangle (the game's projection at first) by the given opacity; nothing is drawn here.
using Monosyne.Scene.V3.Widgets;

namespace Monosyne.Ext.Scene
{
    public class FadeWidgetNode : WidgetNode
    {
        public FadeWidgetNode(Game game, float fade) : base(game)
        {
            Fade = fade;
        }

        /// <summary>The opacity of the dimming, from 0 (none) to 1 (black).</summary>
        public float Fade { get; set; }

        public RectangleF FadeRectangle { get; set; } = Game.DefaultProjection;
    }
}
