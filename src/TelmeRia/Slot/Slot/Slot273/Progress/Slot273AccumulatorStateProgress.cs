/*
 * Pushes new progress data into each accumulator's state. On the synchronous path only, it then
 * replays the reset-then-activate animation when the minimum feature bet condition is not met. The
 * async path just stores the state and returns without animating.
 */
namespace TelmeRia.Slot.Slot.Slot273.Progress
{
    using TelmeRia.Core.Conditions;
    using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
    using TelmeRia.Slot.Slot.Slot237.Progress.Accumulator;
    using TelmeRia.Slot.Slot.Slot237.Progress.Data;
    using Monosyne;
    using Monosyne.Ext;
    using Slots.Common.Helpers;
    using Slots.Common.Utils;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Threading;

    public class Slot273AccumulatorStateProgress : IProgress<Slot237ProgressData>
    {
        readonly IList<ISlot237ProgressAccumulatorProgressData> _accumulators;
        readonly IFramePulse _pulse;
        readonly ICondition _minimumFeatureBetCondition;

        public Slot273AccumulatorStateProgress(IList<ISlot237ProgressAccumulatorProgressData> accumulators, IConditionProvider conditionProvider, IFramePulse pulse)
        {
            _accumulators = accumulators;
            _pulse = pulse;
            _minimumFeatureBetCondition = conditionProvider.GetCondition<ICondition>("MinimumFeatureBet");
        }

        public async void SetProgress(Slot237ProgressData data)
        {
            // State is written before any animation starts, so the actions below are built from
            // accumulators that already hold the new data.
            _accumulators.ForEach(a => a.SetProgressState(data));
            if (!_minimumFeatureBetCondition.IsSatisfied())
            {
                // Accumulators are handled one at a time, each awaiting its reset and then its
                // activate. Unlike the activate progress, no win-state check is made here.
                foreach (var accumulator in _accumulators)
                {
                    await _pulse.StartActionAsync(accumulator.GetResetAction());
                    await _pulse.StartActionAsync(accumulator.GetActivateAction());
                }
            }
        }

        public Task SetProgressAsync(Slot237ProgressData data, CancellationToken token)
        {
            _accumulators.ForEach(a => a.SetProgressState(data));
            return Task.FromResult(1).WithCancellation(token);
        }
    }
}
