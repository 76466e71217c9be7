using Monosyne.MVC;
using Monosyne.Scene.V3;
using Slots.Common.Screen;

namespace Slots.Common.Scene
{
    /// <summary>
    /// A control shown as one item (a page or a row) of a scrolled list.
    /// </summary>
    public class ScrollItemUiControl : UiControl, IScrollItem
    {
        public ScrollItemUiControl(AbstractNode root) : base(root)
        {
        }
    }
}
