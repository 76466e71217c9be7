using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;

namespace ZALVETIA.Common.UI.UserInterface.Popups.ExtraWin.MegaWin
{
    /// <summary>
    /// The mega win celebration a machine draws in its own scene; it closes by itself or by a touch.
    /// </summary>
    [SlotResource("slot/popups/custom_megawin/scene.object")]
    public class CustomMegaWinPopup : AutoClosePopupV3Layout<Unit>
    {
        public CustomMegaWinPopup(ContainerNode node) : base(node)
        {
        }
    }
}
