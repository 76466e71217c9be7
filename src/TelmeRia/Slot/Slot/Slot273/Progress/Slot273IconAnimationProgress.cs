/*
 * Starts the configured icon animation on every visible wild that belongs to an accumulator,
 * unless the MinimumFeatureBet condition is met. Positions are gathered across all accumulators by
 * their WildId. Each position becomes an action that, when run, finds the stopped entity at that
 * reel and line in the first active reel engine and starts IconAnimationName on it. All the
 * actions are wrapped in one ParallelInterval and run through the frame pulse, and the method
 * waits for it to finish. The synchronous SetProgress does nothing.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot237.Progress.Accumulator;
using TelmeRia.Slot.Slot.Slot237.Progress.Data;
using TelmeRia.Slot.SlotCommon.Slot237;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot273.Progress
{
    public class Slot273IconAnimationProgress : IProgress<Slot237ProgressData>
    {
        private readonly IList<ISlot237ProgressAccumulatorProgressData> _accumulators;
        private readonly ISlot237ChestConfig _accumulatorConfig;
        private readonly ICondition _minimumFeatureBetCondition;
        private readonly IFramePulse _pulse;
        private readonly IMultiReelEngine _reelEngines;

        public Slot273IconAnimationProgress(IList<ISlot237ProgressAccumulatorProgressData> accumulators, ISlot237ChestConfig accumulatorConfig, IConditionProvider conditionProvider, IFramePulse pulse,
            IMultiReelEngine reelEngines)
        {
            _accumulators = accumulators;
            _accumulatorConfig = accumulatorConfig;
            _pulse = pulse;
            _reelEngines = reelEngines;
            _minimumFeatureBetCondition = conditionProvider.GetCondition<ICondition>("MinimumFeatureBet");
        }

        public void SetProgress(Slot237ProgressData data)
        {
        }

        public async Task SetProgressAsync(Slot237ProgressData data, CancellationToken token)
        {
            if (!_minimumFeatureBetCondition.IsSatisfied())
            {
                var slot237ReelActions = new List<AbstractIntervalAction>();

                foreach (var accumulator in _accumulators)
                {
                    var iconIndexes = data.ViewReels.Find(accumulator.WildId);
                    slot237ReelActions.AddRange(iconIndexes.Select(GetIconAnimationAction));
                }

                // Running the actions as one parallel interval starts every icon's animation
                // inside a single awaited run, not one after another.
                var parallelInterval = new ParallelInterval(slot237ReelActions);

                await _pulse.StartActionAsync(parallelInterval, token);
            }
        }

        /// <summary>
        /// Virtual, so a subclass can replace the per-icon action. The default defers the engine
        /// lookup until the action runs.
        /// </summary>
        protected virtual AbstractIntervalAction GetIconAnimationAction(IconIndex icon)
        {
            return new FuncIntervalAction(() => StartAnimationOnIcon(icon), true);
        }

        private void StartAnimationOnIcon(IconIndex icon)
        {
            // The engine is chosen when the action runs, not when it is built. If no engine is
            // active, First throws InvalidOperationException.
            var reelEngine = _reelEngines.ReelEngines.First(e => e.Active);
            var entity = reelEngine.GetStopedEntity(icon.Reel, icon.Line);
            reelEngine.StartAnimation(entity, _accumulatorConfig.IconAnimationName);
        }
    }
}
