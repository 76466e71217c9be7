/*
 * Shows the free-spins start and end popups and pauses the game state machine until each one is
 * dismissed. Each popup message carries an awaiter with one reference, and the method awaits its
 * task before continuing. After the end popup it always waits for the slot switch. After the start
 * popup it waits only when the previous free-spin count was 0. It resumes the state machine last.
 */
using TelmeRia.Core;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotEventSenders;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot143.SlotSwitching
{
    internal class Slot143PopupEventSenderComponent : PopupEventSenderComponent
    {
        readonly Slot143SwitchingHelper _slot143SwitchingHelper;

        public Slot143PopupEventSenderComponent(Slot143SwitchingHelper switchingHelper)
        {
            _slot143SwitchingHelper = switchingHelper;
        }

        protected override async void OnEndFreeSpinPopup(SpinResponse current, SpinResponse previous)
        {
            var awaiter = new Awaiter();
            awaiter.AddRef();
            MachineEnvironment.EventAggregator.SendMessage(new End(awaiter, current.FreeSpinsAmount, current.TotalFreeSpins, current.freeSpinModeId));

            await awaiter.Task;
            // `Resume` comes after the switch, so play continues on the settled engine.
            await _slot143SwitchingHelper.SlotSwitching();
            GameStateMachine.Resume();
        }

        protected override async void OnStartFreeSpinPopup(SpinResponse current, SpinResponse previous)
        {
            var awaiter = new Awaiter();
            awaiter.AddRef();

            // The new amount comes from comparing the current and previous responses.
            var freeSpinNewAmount = CalculateFreeSpinsQuantity(current, previous);
            var prevFreeSpinsCount = previous.CurrentFreeSpins;

            MachineEnvironment.EventAggregator.SendMessage(new Start(awaiter, prevFreeSpinsCount,
                current.TotalFreeSpins, freeSpinNewAmount, current.freeSpinModeId));

            await awaiter.Task;

            // The switch runs only on the first entry into free spins. With a nonzero previous
            // count, such as a retrigger, there is no switch.
            if (prevFreeSpinsCount == 0)
            {
                await _slot143SwitchingHelper.SlotSwitching();
            }

            GameStateMachine.Resume();
        }
    }
}
