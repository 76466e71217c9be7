/*
 * Plays the dimmed animation on every accumulator when the minimum feature bet condition is
 * satisfied. It is the counterpart to the activate progress, which acts only when that condition
 * is not met. Each accumulator's dimmed action is awaited before the next one starts, so they dim
 * one after another rather than in parallel.
 */
namespace TelmeRia.Slot.Slot.Slot273.Progress
{
    using TelmeRia.Core.Conditions;
    using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
    using TelmeRia.Slot.Slot.Slot237.Progress.Data;
    using TelmeRia.Slot.Slot.Slot273.Progress.Accumulator;
    using Monosyne;
    using Monosyne.Ext;
    using Slots.Common.StagesBase;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    public class Slot273AccumulatorDimmedProgress : TelmeRia.Shared.Slot.Components.ProgressAccumulator.IProgress<Slot237ProgressData>
    {
        readonly IList<ISlot273ProgressAccumulatorProgressData> _accumulators;
        readonly IFramePulse _pulse;
        readonly IStageHolder _stageHolder;
        readonly ICondition _minimumFeatureBetCondition;

        public Slot273AccumulatorDimmedProgress(IList<ISlot273ProgressAccumulatorProgressData> accumulators, IConditionProvider conditionProvider, IFramePulse pulse, IStageHolder stageHolder)
        {
            _accumulators = accumulators;
            _pulse = pulse;
            _stageHolder = stageHolder;
            _minimumFeatureBetCondition = conditionProvider.GetCondition<ICondition>("MinimumFeatureBet");
        }

        /// <summary>
        /// Takes the token of the stage that is current at call time and swallows cancellation,
        /// since nothing can await this async void method.
        /// </summary>
        public async void SetProgress(Slot237ProgressData data)
        {
            try
            {
                var token = _stageHolder.CurrentStage.StageCancellationToken;
                await SetProgressAsync(data, token);
            }
            catch (OperationCanceledException) { }
        }

        public async Task SetProgressAsync(Slot237ProgressData data, CancellationToken token)
        {
            foreach (var accumulator in _accumulators)
            {
                // The condition is read again for each accumulator. When it is not satisfied, the
                // method completes without starting any action.
                if (_minimumFeatureBetCondition.IsSatisfied())
                {
                    await _pulse.StartActionAsync(accumulator.GetDimmedAction());
                }
            }
        }
    }
}
