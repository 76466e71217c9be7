/*
 * Popup sender for Slot214. It treats free spins as starting when the scatter type is "FREE_SPINS"
 * and the mode id differs from the previous response's. For mode 2 it skips the base scatter
 * handling and resumes the state machine. On ScatterLanded it shows the start popup for the
 * current and previous responses. The listener is added after the base subscribes and removed
 * before it unsubscribes.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotEventSenders;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot214.Switcher
{
    internal class Slot214PopupEventSenderComponent : PopupEventSenderComponent, IListener<Slot214Events.ScatterLanded>
    {
        public override void Subscribe()
        {
            base.Subscribe();
            
            MachineEnvironment.EventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.EventAggregator.RemoveListener(this);
            
            base.Unsubscribe();
        }

        protected override bool IsStartFreeSpins(SpinResponse current, SpinResponse previous)
        {
            // A "FREE_SPINS" scatter that keeps the same mode id does not count as a start.
            return current.ScatterType == "FREE_SPINS" && current.freeSpinModeId != previous.freeSpinModeId;
        }

        protected override void ScatterOnParamedEntered(SpinResponse current, SpinResponse previous)
        {
            if (current.freeSpinModeId == 2)
            {
                GameStateMachine.Resume();
                return;
            }

            base.ScatterOnParamedEntered(current, previous);
        }

        public void Handle(Slot214Events.ScatterLanded message)
        {
            OnStartFreeSpinPopup(CurrentResponse, PreviousResponse);
        }
    }
}
