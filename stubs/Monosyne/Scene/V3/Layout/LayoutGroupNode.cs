// Stand-in for the engine's Monosyne.Scene.V3.Layout.LayoutGroupNode: a control that lays out its children.
using Monosyne.Scene.V3;

namespace Monosyne.Scene.V3.Layout
{
    public class LayoutGroupNode : AbstractLayoutGroupNode
    {
        public LayoutGroupNode(Game game) : base(game)
        {
        }
    }
}
