// Stand-in for the engine's Monosyne.Scene.V3.Widgets.TableNode: a table of items.
using Monosyne.Scene.V3;

namespace Monosyne.Scene.V3.Widgets
{
    public class TableNode : WidgetNode
    {
        public TableNode(Game game) : base(game)
        {
        }
    }
}
