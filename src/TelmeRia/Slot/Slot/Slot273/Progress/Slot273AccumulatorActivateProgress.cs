/*
 * Builds and plays an activation animation for accumulators when the minimum feature bet condition
 * is not met. Each eligible accumulator gets a reset followed by an activate action, and all of
 * them run together on the frame pulse. The synchronous entry point takes the cancellation token
 * from the current stage and delegates to the async one, so both paths play the same animation.
 */
namespace TelmeRia.Slot.Slot.Slot273.Progress
{
    using TelmeRia.Core.Conditions;
    using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
    using TelmeRia.Slot.Slot.Slot237.Progress.Data;
    using TelmeRia.Slot.Slot.Slot273.Progress.Accumulator;
    using Monosyne;
    using Monosyne.Actions.Interval;
    using Monosyne.Ext;
    using Slots.Common.StagesBase;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    public class Slot273AccumulatorActivateProgress : TelmeRia.Shared.Slot.Components.ProgressAccumulator.IProgress<Slot237ProgressData>
    {
        readonly IList<ISlot273ProgressAccumulatorProgressData> _accumulators;
        readonly IFramePulse _pulse;
        readonly IStageHolder _stageHolder;
        readonly ICondition _minimumFeatureBetCondition;

        public Slot273AccumulatorActivateProgress(IList<ISlot273ProgressAccumulatorProgressData> accumulators, IConditionProvider conditionProvider, IFramePulse pulse, IStageHolder stageHolder)
        {
            _accumulators = accumulators;
            _pulse = pulse;
            _stageHolder = stageHolder;
            _minimumFeatureBetCondition = conditionProvider.GetCondition<ICondition>("MinimumFeatureBet");
        }

        /// <summary>
        /// This entry point cannot be awaited, so cancellation when the stage ends is caught and
        /// dropped here rather than escaping the async void method.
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

        public Task SetProgressAsync(Slot237ProgressData data, CancellationToken token)
        {
            var actions = new List<AbstractIntervalAction>();
            foreach (var accumulator in _accumulators)
            {
                // Accumulators already in their win state are skipped so their win display is not
                // reset. When the condition is met, no accumulator is added.
                if (!_minimumFeatureBetCondition.IsSatisfied() && !accumulator.IsWinState)
                {
                    actions.Add(GetFeaturedActivateAction(accumulator));
                }
            }
            var parallelAnimation = new ParallelInterval(actions);
            return _pulse.StartActionAsync(parallelAnimation, token);
        }

        AbstractIntervalAction GetFeaturedActivateAction(ISlot273ProgressAccumulatorProgressData accumulator)
        {
            // Reset finishes before activate starts, so every accumulator activates from its reset
            // look.
            return new SequenceInterval(accumulator.GetResetAction(), accumulator.GetActivateAction());
        }
    }
}
