/*
 * Jackpot win popup loaded from the jackpot scene resource, whose show state name is built from
 * the jackpot id, so id 2 gives "state_2".
 */
using TelmeRia.Slot.Components.PopupsComponents;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot264.Jackpot
{
    [SlotResource("slot/popups/jackpot/scene.object")]
    public class Slot264JackpotWinPopup : JackpotPopupWithMultiplierV3
    {
        public Slot264JackpotWinPopup(ControlNode controlNode) : base(controlNode)
        {
        }


        protected override string GetShowState()
        {
            return $"state_{JackpotId}";
        }
    }
}
