/*
 * Jackpot popup loaded from the scene resource named in the attribute. All behaviour comes from
 * InnerJackpotPopupV3 acting on the given node.
 */
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot287.ReSpins {
    [DynamicSlotResource("slot/popups/jackpot/scene.object")]
    internal class Slot287JackpotPopup : InnerJackpotPopupV3 {
        public Slot287JackpotPopup(ContainerNode node) : base(node) { }
    }
}
