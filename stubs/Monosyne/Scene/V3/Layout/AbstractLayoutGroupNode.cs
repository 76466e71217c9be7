// Stand-in for the engine's Monosyne.Scene.V3.Layout.AbstractLayoutGroupNode: a control that lays out its children
// with its layout group.
using Monosyne.Layouts;
using Monosyne.Scene.V3;

namespace Monosyne.Scene.V3.Layout
{
    public class AbstractLayoutGroupNode : ControlNode
    {
        public AbstractLayoutGroupNode(Game game) : this(game, null)
        {
        }

        /// <summary>A group node laid out by the given layout; a plain group lays its elements out in a line.</summary>
        protected AbstractLayoutGroupNode(Game game, AbstractLayoutGroup layoutGroup) : base(game)
        {
            AbstractLayoutGroup = layoutGroup ?? new LinearLayoutGroup(this);
        }

        public AbstractLayoutGroup AbstractLayoutGroup { get; }

        public void UpdateLayout() => AbstractLayoutGroup.UpdateLayout();

        /// <summary>Adds the holder's layout element (its root node) as the group's last child.</summary>
        public void AddLayoutElementAsChild<T>(T holder) where T : ILayoutElementHolder
        {
            Add((AbstractNode) holder.LayoutElementInterface);
        }
    }
}
