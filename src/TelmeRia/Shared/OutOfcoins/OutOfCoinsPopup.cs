using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace TelmeRia.Shared.OutOfcoins
{
    /// <summary>
    /// Tells the player that the coins are not enough for the bet; it shows its scene and closes
    /// with no result.
    /// </summary>
    [SlotResource("slot/popups/out_of_coins/scene.object")]
    public class OutOfCoinsPopup : PopupV3Layout<Unit>
    {
        public OutOfCoinsPopup(ContainerNode node) : base(node)
        {
        }
    }
}
