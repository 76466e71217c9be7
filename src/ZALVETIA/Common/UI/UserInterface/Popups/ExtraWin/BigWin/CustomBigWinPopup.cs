using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;

namespace ZALVETIA.Common.UI.UserInterface.Popups.ExtraWin.BigWin
{
    /// <summary>
    /// The big win celebration a machine draws in its own scene; it closes by itself or by a touch.
    /// </summary>
    [SlotResource("slot/popups/custom_bigwin/scene.object")]
    public class CustomBigWinPopup : AutoClosePopupV3Layout<Unit>
    {
        public CustomBigWinPopup(ContainerNode node) : base(node)
        {
        }
    }
}
