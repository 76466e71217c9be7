using Monosyne.Scene.V3.Layout;

namespace Slots.Common.Screen
{
    /// <summary>
    /// A control whose scene root is a text layout element.
    /// </summary>
    public class TextLayoutElementUiControl : LayoutElementUiControlBase
    {
        public TextLayoutElementUiControl(TextLayoutElementNode root) : base(root)
        {
            TextLayout = root;
        }

        public TextLayoutElementNode TextLayout { get; }
    }
}
