/*
 * Plays the update animation for accumulators whose wild symbol appears on the visible reels. For
 * each accumulator it searches the view reels for its wild id and builds either an
 * update-plus-reset action or an empty action. All of these run together on the frame pulse with
 * the caller's token. The synchronous SetProgress does nothing, so only the async path animates.
 */
namespace TelmeRia.Slot.Slot.Slot273.Progress
{
    using TelmeRia.Core.BaseGame;
    using TelmeRia.Core.Conditions;
    using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
    using TelmeRia.Slot.Slot.Slot237.Progress.Accumulator;
    using TelmeRia.Slot.Slot.Slot237.Progress.Data;
    using Monosyne;
    using Monosyne.Actions.Interval;
    using Monosyne.Ext;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Threading;

    public class Slot273AccumulatorUpdateProgress : IProgress<Slot237ProgressData>
    {
        readonly IList<ISlot237ProgressAccumulatorProgressData> _accumulators;
        readonly IFramePulse _pulse;
        readonly ICondition _minimumFeatureBetCondition;

        public Slot273AccumulatorUpdateProgress(IList<ISlot237ProgressAccumulatorProgressData> accumulators, IConditionProvider conditionProvider, IFramePulse pulse)
        {
            _accumulators = accumulators;
            _pulse = pulse;
            _minimumFeatureBetCondition = conditionProvider.GetCondition<ICondition>("MinimumFeatureBet");
        }

        public void SetProgress(Slot237ProgressData data)
        {
        }

        public Task SetProgressAsync(Slot237ProgressData data, CancellationToken token)
        {
            var actions = new List<AbstractIntervalAction>();
            foreach (var accumulator in _accumulators)
            {
                // Example: with three accumulators and wilds found only for the second, the
                // parallel group holds one update action and two empty ones.
                var wilds = data.ViewReels.Find(accumulator.WildId);
                actions.Add(GetAccumulatorUpdateAnimation(accumulator, wilds));
            }
            var parallelAnimation = new ParallelInterval(actions);
            return _pulse.StartActionAsync(parallelAnimation, token);
        }

        AbstractIntervalAction GetAccumulatorUpdateAnimation(ISlot237ProgressAccumulatorProgressData accumulator, IList<IconIndex> wilds)
        {
            if (wilds.Count > 0)
            {
                return GetUpdateAction(accumulator);
            }
            return new EmptyIntervalAction();
        }

        AbstractIntervalAction GetUpdateAction(ISlot237ProgressAccumulatorProgressData accumulator)
        {
            // Same gate as the activate progress: no update when the minimum feature bet condition
            // is met or the accumulator is already in its win state.
            if (!_minimumFeatureBetCondition.IsSatisfied() && !accumulator.IsWinState)
            {
                // Update and reset run at the same time rather than in sequence.
                return new ParallelInterval(accumulator.GetUpdateAction(), accumulator.GetResetAction());
            }
            return new EmptyIntervalAction();
        }
    }
}
