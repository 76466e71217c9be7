/*
 * Sends free-spin and respin events for Slot214. On leaving Stop it sends the respin start and end
 * events when their conditions hold. As a runner component, Run compares the free spin mode id of
 * the current and previous responses. On any change it broadcasts FreeSpinsModeUpdated, and only a
 * switch from mode 0 to 1 also sends End for the old mode and Start for the new one, both carrying
 * the awaiter.
 */
using TelmeRia.Core;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.Slot.Slot197.Respins;

namespace TelmeRia.Slot.Slot.Slot214.Switcher
{
    internal class Slot214EventSender : Slot197EventSender, IRunnerComponent
    {
        public Slot214EventSender(IActivityReSpinDetector respinDetector) : base(respinDetector)
        {
        }

        protected override void OnStopExited()
        {
            ConditionalSendRespinsStartEvent();
            ConditionalSendRespinsEndEvent();
        }

        public void Run(Awaiter<bool> awaiter)
        {
            // With no previous response there is nothing to compare, so nothing is sent and the
            // awaiter is left untouched.
            if (PreviousResponse == null) return;

            if (CurrentResponse.freeSpinModeId != PreviousResponse.freeSpinModeId)
            {
                // AddRef here and Release after the sends give the awaiter its own reference
                // during dispatch, while End and Start listeners that receive it can add theirs.
                awaiter.AddRef();

                MachineEnvironment.EventAggregator.SendMessage(new Slot214Events.FreeSpinsModeUpdated(CurrentResponse.freeSpinModeId));

                // A change from 1 to 2 or from 2 to 0 sends only the mode update above.
                if (CurrentResponse.freeSpinModeId == 1 && PreviousResponse.freeSpinModeId == 0)
                {
                    MachineEnvironment.EventAggregator.SendMessage(new End(awaiter, CurrentResponse.FreeSpinsAmount, PreviousResponse.TotalFreeSpins, PreviousResponse.freeSpinModeId));
                    MachineEnvironment.EventAggregator.SendMessage(new Start(awaiter, CurrentResponse.FreeSpins.Count, CurrentResponse.TotalFreeSpins, CurrentResponse.FreeSpins.Count, CurrentResponse.freeSpinModeId));
                }

                awaiter.Release();
            }
        }
    }
}
