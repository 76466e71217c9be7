using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace TelmeRia.Shared.Popups.MegaWin
{
    /// <summary>
    /// Asks the player, after a big win, to rate the game; it shows its scene and closes with no
    /// result.
    /// </summary>
    [SlotResource("slot/popups/rate_us/scene.object")]
    public class RateUsPopup : PopupV3Layout<Unit>
    {
        public RateUsPopup(ContainerNode node) : base(node)
        {
        }
    }
}
