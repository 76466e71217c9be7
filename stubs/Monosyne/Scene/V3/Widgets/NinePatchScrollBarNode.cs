// Stand-in for the engine's Monosyne.Scene.V3.Widgets.NinePatchScrollBarNode: a scroll bar.
using Monosyne.Scene.V3;

namespace Monosyne.Scene.V3.Widgets
{
    public class NinePatchScrollBarNode : WidgetNode
    {
        public NinePatchScrollBarNode(Game game) : base(game)
        {
        }
    }
}
