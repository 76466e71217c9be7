/*
 * Animates collected wilds flying from the reels to their accumulator's coin holder, but only
 * while the MinimumFeatureBet condition is not met. After the configured delay, one fly is started
 * for each accumulator and each reel position showing that accumulator's WildId. All flights run
 * at once, and the method waits for all of them together. The synchronous SetProgress does
 * nothing, so only the async path produces this animation.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot237.Progress;
using TelmeRia.Slot.Slot.Slot237.Progress.Accumulator;
using TelmeRia.Slot.Slot.Slot237.Progress.Data;
using TelmeRia.Slot.SlotCommon.Slot237;
using Monosyne.Scene.V3;
using Slots.Common.Helpers;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot273.Progress
{
    public class Slot273FlyProgress : IProgress<Slot237ProgressData>
    {
        private readonly ISlot237ChestConfig _accumulatorConfig;
        private readonly IList<ISlot237ProgressAccumulatorProgressData> _accumulators;
        private readonly ISlot237FlyProgressProcessor _flyObjectProcessor;
        private readonly ICondition _minimumFeatureBetCondition;
        private readonly ISlotSceneProvider _slotSceneProvider;

        public Slot273FlyProgress(IList<ISlot237ProgressAccumulatorProgressData> accumulators, ISlotSceneProvider slotSceneProvider, IConditionProvider conditionProvider, ISlot237ChestConfig accumulatorConfig, ISlot237FlyProgressProcessor flyObjectProcessor)
        {
            _accumulators = accumulators;
            _slotSceneProvider = slotSceneProvider;
            _accumulatorConfig = accumulatorConfig;
            _flyObjectProcessor = flyObjectProcessor;
            // The condition is looked up once here, and the same instance is checked again on
            // every call.
            _minimumFeatureBetCondition = conditionProvider.GetCondition<ICondition>("MinimumFeatureBet");
        }

        public void SetProgress(Slot237ProgressData data)
        {
        }

        public async Task SetProgressAsync(Slot237ProgressData data, CancellationToken token)
        {
            // When the condition is met, the method returns at once with no delay and no flights.
            if (!_minimumFeatureBetCondition.IsSatisfied())
            {
                var tasks = new List<Task>();

                // A token cancelled during this wait ends the call with a cancellation exception
                // before any flight starts.
                await Task.Delay(_accumulatorConfig.DelayBeforeFly, token);

                foreach (var accumulator in _accumulators)
                {
                    foreach (var viewReel in data.ViewReels.Find(accumulator.WildId))
                    {
                        // The target is looked up again for each icon. For example, every wild of
                        // an accumulator with Index 1 flies to coins_holder_1.
                        tasks.Add(_flyObjectProcessor.MoveProgressToAsync(viewReel, GetTarget(accumulator.Index), token));
                    }
                }

                // If no wilds were found, the list is empty and WhenAll completes straight away.
                await Task.WhenAll(tasks).WithCancellation(token);
            }
        }

        private AbstractNode GetTarget(int index)
        {
            return _slotSceneProvider.SlotScene.FindById<ContainerNode>($"coins_holder_{index}");
        }
    }
}
