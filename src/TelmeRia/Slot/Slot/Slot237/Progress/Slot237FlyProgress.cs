/*
 * Sends coin fly objects from every reel cell showing an accumulator's wild icon to that
 * accumulator's coins holder. After a configured delay it starts one flight per matching cell
 * through the fly processor, lets the flights overlap and awaits them together. SetProgress is
 * empty, so only the asynchronous path animates.
 */
namespace TelmeRia.Slot.Slot.Slot237.Progress {
    using Slot237.Progress.Accumulator;
    using Slot237.Progress.Data;
    using Slots.Common.Helpers;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using SlotCommon.Slot237;
    using Scene;
    using Shared.Slot.Components.ProgressAccumulator;
    using Monosyne.Scene.V3;

    /// <summary>
    /// Анимация полета иконок-фишек из иконок в елементы прогресса
    /// </summary>
    public class Slot237FlyProgress : IProgress<Slot237ProgressData> {
        private readonly ISlot237ChestConfig _accumulatorConfig;
        private readonly ISlot237FlyProgressProcessor _flyObjectProcessor;
        private readonly IList<ISlot237ProgressAccumulatorProgressData> _accumulators;
        private readonly ISlotSceneProvider _slotSceneProvider;

        /// <summary>
        /// Конструктор
        /// </summary>
        public Slot237FlyProgress(
            IList<ISlot237ProgressAccumulatorProgressData> accumulators,
            ISlotSceneProvider slotSceneProvider,
            ISlot237ChestConfig accumulatorConfig,
            ISlot237FlyProgressProcessor flyObjectProcessor
        )
        {
            _accumulators = accumulators;
            _slotSceneProvider = slotSceneProvider;
            _accumulatorConfig = accumulatorConfig;
            _flyObjectProcessor = flyObjectProcessor;
        }

        /// <inheritdoc />
        public void SetProgress(Slot237ProgressData data) { }

        /// <inheritdoc />
        public async Task SetProgressAsync(Slot237ProgressData data, CancellationToken token) {
            var tasks = new List<Task>();

            // Task.Delay observes the token, so a cancelled stage stops here before any coin is
            // created.
            await Task.Delay(_accumulatorConfig.DelayBeforeFly, token);
            
            foreach (var accumulator in _accumulators) {
                // If an accumulator with Index 2 has its WildId on two cells, two flights are
                // started and both target coins_holder_2.
                foreach (var viewIcon in data.ViewReels.Find(accumulator.WildId)) {
                    tasks.Add(_flyObjectProcessor.MoveProgressToAsync(viewIcon, GetTarget(accumulator.Index), token));
                }
            }

            // Each flight is started without awaiting it, so all of them overlap; only this
            // combined wait, wrapped with the token, is awaited.
            await Task.WhenAll(tasks).WithCancellation(token);
        }

        private AbstractNode GetTarget(int index) {
            return _slotSceneProvider.SlotScene.FindById<ContainerNode>($"coins_holder_{index}");
        }
    }                
}
