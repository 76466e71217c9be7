// Stand-in for the engine's Monosyne.Scene.V3.Layout.BoundsLayoutElementNode: a layout element with bounds.
using Monosyne.Layouts;
using Monosyne.Scene.V3;

namespace Monosyne.Scene.V3.Layout
{
    public class BoundsLayoutElementNode : ControlNode, ILayoutElement, ILayoutElementHolder
    {
        public BoundsLayoutElementNode(Game game) : base(game)
        {
        }

        public ILayoutElement LayoutElementInterface => this;

        public LayoutElement LayoutElement { get; } = new LayoutElement();
    }
}
