using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace TelmeRia.Shared.Popups.MegaWin.FreeDoubleXp
{
    /// <summary>
    /// Tells the player that the spin's big win gave free double XP; it closes by itself or by a
    /// touch.
    /// </summary>
    [SlotResource("slot/popups/free_double_xp/scene.object")]
    public class FreeDoubleXpPopup : AutoClosePopupV3Layout<Unit>
    {
        public FreeDoubleXpPopup(ContainerNode node) : base(node)
        {
        }
    }
}
