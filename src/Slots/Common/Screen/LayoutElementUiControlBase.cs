using Monosyne.Layouts;
using Monosyne.Scene.V3.Layout;

namespace Slots.Common.Screen
{
    /// <summary>
    /// A control whose root is a layout element, so it can be placed in a layout group.
    /// </summary>
    public class LayoutElementUiControlBase : UiControl, ILayoutElementHolder
    {
        public LayoutElementUiControlBase(BoundsLayoutElementNode root) : base(root)
        {
            BoundsLayout = root;
        }

        public BoundsLayoutElementNode BoundsLayout { get; }

        public ILayoutElement LayoutElementInterface => BoundsLayout;
    }
}
