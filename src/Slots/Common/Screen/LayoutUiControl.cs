using Monosyne.Scene.V3;

namespace Slots.Common.Screen
{
    /// <summary>
    /// A control whose scene lays its children out (a page or a panel made of layout groups).
    /// </summary>
    public class LayoutUiControl : UiControl
    {
        public LayoutUiControl(AbstractNode root) : base(root)
        {
        }
    }
}
