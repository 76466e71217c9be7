using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;

namespace ZALVETIA.Common.UI.UserInterface.Popups.ExtraWin.BigWin
{
    /// <summary>
    /// The big win celebration of the slot's common scene; it closes by itself or by a touch.
    /// </summary>
    [SlotResource("slot/popups/bigwin/scene.object")]
    public class BigWinPopup : AutoClosePopupV3Layout<Unit>
    {
        public BigWinPopup(ContainerNode node) : base(node)
        {
        }
    }
}
