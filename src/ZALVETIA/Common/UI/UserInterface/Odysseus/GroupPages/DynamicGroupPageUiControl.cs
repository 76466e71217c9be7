using Monosyne.Scene.V3;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Odysseus.GroupPages
{
    /// <summary>
    /// A group page whose card layout is loaded at run time; the item picker popup shows it in its card layout
    /// holder.
    /// </summary>
    public class DynamicGroupPageUiControl : UiControl
    {
        public DynamicGroupPageUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }
    }
}
