/*
 * Declares a layout UI control for the bottom-panel divider scene object; its constructor only
 * passes the bounds layout root node to the base class.
 */
using Monosyne.Scene.V3.Layout;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter
{
    [NotUniquePerMoment(4)]
    [SceneResource("UserCenter/BottomPanel/divider.object")]
    public class UserCenterBottomDivider : LayoutElementUiControl
    {
        public UserCenterBottomDivider(BoundsLayoutElementNode rootNode) : base(rootNode)
        {
        }
    }
}
