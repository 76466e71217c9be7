using Monosyne.Scene.V3.Layout;

namespace Slots.Common.Screen
{
    /// <summary>
    /// A control whose scene root is a bounds layout element.
    /// </summary>
    public class LayoutElementUiControl : LayoutElementUiControlBase
    {
        public LayoutElementUiControl(BoundsLayoutElementNode root) : base(root)
        {
        }
    }
}
