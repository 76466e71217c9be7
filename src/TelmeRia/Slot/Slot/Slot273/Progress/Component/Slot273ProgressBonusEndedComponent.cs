/*
 * When a bonus ends, this folds the bonus win into the free spins total if the previous spin had
 * free spins. It then sets the progress of accumulator 0 on the current response back to zero.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Chest;
using TelmeRia.Slot.Components;
using Slots.Common;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot273.Progress.Component
{
    public class Slot273ProgressBonusEndedComponent : ListenerSlotComponent,
        IListener<SlotEvents.BonusEnded>
    {
        /// <summary>
        /// The progressive state at index 0 is the only one this handler resets.
        /// </summary>
        private const int ProgressAccumulatorIndex = 0;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot273ProgressBonusEndedComponent(IResponseProvider<SpinResponse> responseProvider)
        {
            _responseProvider = responseProvider;
        }

        public void Handle(SlotEvents.BonusEnded message)
        {
            // If Previous is null, the null-conditional gives null, the comparison is false, and
            // no amount is added.
            if (_responseProvider.Previous?.FreeSpins.Count > 0)
            {
                // Example: a FreeSpinsAmount of 300 and a bonus WinAmount of 50 give 350.
                _responseProvider.Current.FreeSpinsAmount += message.WinAmount;
            }

            var progressState = _responseProvider.Current.GetProgressiveState(ProgressAccumulatorIndex);

            progressState.currentProgress = 0;
        }
    }
}
