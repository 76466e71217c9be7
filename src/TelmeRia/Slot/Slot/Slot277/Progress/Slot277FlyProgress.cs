/*
 * Flies an object from each wild icon on the reels to its accumulator's coin holder, but not
 * during free spins. After a configured delay it looks up, for every accumulator, each position of
 * that accumulator's wild id in the view reels. For each position it starts one flight through the
 * fly processor, aimed at the node "coins_holder_{index}". It then waits until all flights have
 * finished. SetProgress does nothing.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot237.Progress;
using TelmeRia.Slot.Slot.Slot237.Progress.Accumulator;
using TelmeRia.Slot.Slot.Slot237.Progress.Data;
using TelmeRia.Slot.SlotCommon.Slot237;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot277.Progress
{
    public class Slot277FlyProgress : IProgress<Slot237ProgressData>
    {
        private readonly ISlot237ChestConfig _accumulatorConfig;
        private readonly ISlot237FlyProgressProcessor _flyObjectProcessor;
        private readonly IResponseProvider<SpinResponse> _spinResponseProvider;
        private readonly IList<ISlot237ProgressAccumulatorProgressData> _accumulators;
        private readonly ISlotSceneProvider _slotSceneProvider;
        /// <summary>
        /// Resolved once by the name "IsFreeSpins" and checked against both the current and the
        /// previous spin response.
        /// </summary>
        private readonly IResponseCondition<SpinResponse> isFreeSpinsCondition;

        public Slot277FlyProgress(IList<ISlot237ProgressAccumulatorProgressData> accumulators,
                                      ISlotSceneProvider slotSceneProvider,
                                          ISlot237ChestConfig accumulatorConfig,
                                        ISlot237FlyProgressProcessor flyObjectProcessor,
                                              IResponseProvider<SpinResponse> spinResponseProvider,
                                                    IConditionProvider conditionProvider)
        {
            _accumulators = accumulators;
            _slotSceneProvider = slotSceneProvider;
            _accumulatorConfig = accumulatorConfig;
            _flyObjectProcessor = flyObjectProcessor;
            _spinResponseProvider = spinResponseProvider;
            isFreeSpinsCondition = conditionProvider.GetCondition<IResponseCondition<SpinResponse>>("IsFreeSpins");
        }

        public void SetProgress(Slot237ProgressData data)
        {
        }

        public async Task SetProgressAsync(Slot237ProgressData data, CancellationToken token)
        {
            // While the condition holds, the call returns at once, with no delay and no flight.
            if (!IsFlyAvailable())
                return;

            var tasks = new List<Task>();

            // The delay runs before any icons are looked up, so a spin with no wilds still waits
            // this long.
            await GameTimer.Wait(_accumulatorConfig.DelayBeforeFly, token: token);

            foreach (var accumulator in _accumulators)
            {
                var icons = data.ViewReels.Find(accumulator.WildId);
                foreach (var icon in icons)
                {
                    // Flights start here and run at the same time. For example, two accumulators
                    // with 3 and 1 wilds on the reels give 4 concurrent flights.
                    tasks.Add(_flyObjectProcessor.MoveProgressToAsync(icon, GetTarget(accumulator.Index), token));
                }
            }

            // Waits for every flight together. With no wilds, the list is empty and the wait ends
            // at once.
            await Task.WhenAll(tasks).WithCancellation(token);
        }

        private bool IsFlyAvailable() => !isFreeSpinsCondition.IsSatisfied(_spinResponseProvider.Current, _spinResponseProvider.Previous);

        /// <summary>
        /// The node is found again on every call. For example, index 2 looks up "coins_holder_2".
        /// </summary>
        private AbstractNode GetTarget(int index)
        {
            return _slotSceneProvider.SlotScene.FindById<ContainerNode>($"coins_holder_{index}");
        }
    }
}
