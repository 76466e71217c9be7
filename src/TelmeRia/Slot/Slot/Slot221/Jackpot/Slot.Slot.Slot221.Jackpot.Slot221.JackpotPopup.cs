/*
 * Jackpot win popup whose show state encodes the jackpot id and whether it was multiplied.
 */
using TelmeRia.Slot.Components.PopupsComponents;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Components;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot221.Jackpot
{
    [SlotResource("slot/popups/jackpot/scene.object")]
    public class Slot221JackpotPopup : JackpotPopupWithMultiplierV3
    {
        public Slot221JackpotPopup(ControlNode node)
            : base(node)
        { }

        protected override string GetShowState()
        {
            // Jackpot 2 with multiplier 2 gives "win_2_double", and with multiplier 1 gives
            // "win_2".
            return $"win_{JackpotId}" + (JackpotMultiplier>1? "_double": string.Empty);
        }
    }
}
