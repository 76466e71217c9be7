/*
 * Starts the configured icon animation on every reel cell that shows an accumulator's wild icon,
 * all in one parallel action run by the frame pulse. Each cell becomes a FuncIntervalAction that
 * looks up the stopped entity at its reel and line and tells the reel engine to play
 * IconAnimationName on it. SetProgress is empty, so the synchronous path does nothing.
 */
namespace TelmeRia.Slot.Slot.Slot237.Progress {
    using Slot237.Progress.Accumulator;
    using Slot237.Progress.Data;
    using Shared.Slot.Components.ProgressAccumulator;
    using Core.BaseGame;
    using Monosyne;
    using Monosyne.Actions;
    using Monosyne.Actions.Interval;
    using Monosyne.Ext;
    using ReelsEngine;
    using SlotCommon.Slot237;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using TelmeRia.Core;

    /// <summary>
    /// Анимация обновления состояния сундуков
    /// </summary>
    public class Slot237IconAnimationProgress : IProgress<Slot237ProgressData> {
        private readonly IList<ISlot237ProgressAccumulatorProgressData> _accumulators;
        private readonly ISlot237ChestConfig _accumulatorConfig;
        protected readonly IFramePulse _pulse;
        protected readonly IReelEngine _reelEngine;

        /// <summary>
        /// Конструктор
        /// </summary>
        public Slot237IconAnimationProgress(
            IList<ISlot237ProgressAccumulatorProgressData> accumulators,             
            ISlot237ChestConfig accumulatorConfig,
            IFramePulse pulse,
            IReelEngine reelEngine)
        {
            _accumulators = accumulators;
            _accumulatorConfig = accumulatorConfig;
            _pulse = pulse;
            _reelEngine = reelEngine;
        }

        /// <inheritdoc />
        public void SetProgress (Slot237ProgressData data) { }

        /// <inheritdoc />
        public Task SetProgressAsync(Slot237ProgressData data, CancellationToken token) {
            var animation = new List<AbstractIntervalAction>();
            foreach (var accumulator in _accumulators) {
                // Cells are collected per accumulator by its WildId; an accumulator whose wild is
                // not on the reels adds no actions.
                var iconsToBeatingChest = data.ViewReels.Find(accumulator.WildId);
                animation.AddRange(iconsToBeatingChest .Select(GetIconAnimationAction));
            }
                     
            // With no matching cells, the parallel action is built with an empty list.
            var winAction = new ParallelInterval(animation);
            return _pulse.StartActionAsync(winAction, token);
        }

        /// <summary>
        /// Возвращает анимацию иконки
        /// </summary>
        protected virtual AbstractIntervalAction GetIconAnimationAction(IconIndex icon) {
            return new FuncIntervalAction(() => StartAnimationOnIcon(icon), true);
        }

        private void StartAnimationOnIcon(IconIndex icon) {
            var entity = _reelEngine.GetStopedEntity(icon.Reel, icon.Line);
            _reelEngine.StartAnimation(entity, _accumulatorConfig.IconAnimationName);
        }
    }              
}
