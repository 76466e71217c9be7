// Stand-in for the engine's Monosyne.Scene.V3.Widgets.ScrollAreaNode: an area whose content scrolls.
using Monosyne.Scene.V3;

namespace Monosyne.Scene.V3.Widgets
{
    public class ScrollAreaNode : WidgetNode
    {
        public ScrollAreaNode(Game game) : base(game)
        {
        }
    }
}
