/*
 * Coins prize popup for its scene resource; all behaviour comes from the shared win popup base.
 */
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot200.Monopoly
{
    [SlotResource("slot/popups/monopoly/popup_coins.object")]
    public class MonopolyCoinsWinPopup : MonopolyWinPopup
    {
        public MonopolyCoinsWinPopup(ContainerNode node) : base(node)
        {
        }
    }
}
