// Stand-in for the engine's Monosyne.Scene.V3.Widgets.AbstractButtonNode: a widget that is pressed.
using Monosyne.Scene.V3;

namespace Monosyne.Scene.V3.Widgets
{
    public class AbstractButtonNode : WidgetNode
    {
        public AbstractButtonNode(Game game) : base(game)
        {
        }
    }
}
