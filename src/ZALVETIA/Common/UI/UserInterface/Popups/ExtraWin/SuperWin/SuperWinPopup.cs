using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;

namespace ZALVETIA.Common.UI.UserInterface.Popups.ExtraWin.SuperWin
{
    /// <summary>
    /// The super win celebration of the slot's common scene; it closes by itself or by a touch.
    /// </summary>
    [SlotResource("slot/popups/superwin/scene.object")]
    public class SuperWinPopup : AutoClosePopupV3Layout<Unit>
    {
        public SuperWinPopup(ContainerNode node) : base(node)
        {
        }
    }
}
