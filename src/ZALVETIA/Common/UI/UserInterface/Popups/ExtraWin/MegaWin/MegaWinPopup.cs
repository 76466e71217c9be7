using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;

namespace ZALVETIA.Common.UI.UserInterface.Popups.ExtraWin.MegaWin
{
    /// <summary>
    /// The mega win celebration of the slot's common scene; it closes by itself or by a touch.
    /// </summary>
    [SlotResource("slot/popups/megawin/scene.object")]
    public class MegaWinPopup : AutoClosePopupV3Layout<Unit>
    {
        public MegaWinPopup(ContainerNode node) : base(node)
        {
        }
    }
}
