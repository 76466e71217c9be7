// Stand-in for the engine's Monosyne.Scene.V3.Layout.AbstractLayoutGroupNode: a control that lays out its children.
using Monosyne.Scene.V3;

namespace Monosyne.Scene.V3.Layout
{
    public class AbstractLayoutGroupNode : ControlNode
    {
        public AbstractLayoutGroupNode(Game game) : base(game)
        {
        }
    }
}
