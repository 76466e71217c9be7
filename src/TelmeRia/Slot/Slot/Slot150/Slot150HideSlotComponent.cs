/*
 * Hides the slot when a bonus starts and shows it again when the bonus finishes or is canceled.
 * Hiding posts the "bonus" state to the "slot_0" scene node and hides the "btn_jackpot" button.
 * Showing posts "default" and makes that button visible again.
 */
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon.Slot150.Events;
using Monosyne.Ext;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot150 {
    internal class Slot150HideSlotComponent : ListenerSlotComponent, IListener<SlotEvents.BonusCanceled>, IListener<SlotEvents.BonusFinished>, IListener<BonusStartedEvent> {
        public void Handle(SlotEvents.BonusCanceled message) {
            ShowSlot();
        }

        public void Handle(SlotEvents.BonusFinished message) {
            ShowSlot();
        }

        public void Handle(BonusStartedEvent message) {
            HideSlot();
        }

        private void HideSlot() {
            // Hiding and showing must stay mirrored, so the jackpot button's visibility always
            // matches the slot node's state.
            MachineEnvironment.SlotScene.FindById("slot_0").PostStateMachineEvent("bonus");
            MachineEnvironment.SlotScene.FindById("btn_jackpot").Visible = false;
        }

        private void ShowSlot() {
            MachineEnvironment.SlotScene.FindById("slot_0").PostStateMachineEvent("default");
            MachineEnvironment.SlotScene.FindById("btn_jackpot").Visible = true;
        }
    }
}
