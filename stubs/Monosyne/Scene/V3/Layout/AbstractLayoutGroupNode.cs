// Stand-in for the engine's Monosyne.Scene.V3.Layout.AbstractLayoutGroupNode: a control that lays out its children.
using Monosyne.Layouts;
using Monosyne.Scene.V3;

namespace Monosyne.Scene.V3.Layout
{
    public class AbstractLayoutGroupNode : ControlNode
    {
        public AbstractLayoutGroupNode(Game game) : base(game)
        {
        }

        /// <summary>Adds the holder's layout element (its root node) as the group's last child.</summary>
        public void AddLayoutElementAsChild<T>(T holder) where T : ILayoutElementHolder
        {
            Add((AbstractNode) holder.LayoutElementInterface);
        }
    }
}
