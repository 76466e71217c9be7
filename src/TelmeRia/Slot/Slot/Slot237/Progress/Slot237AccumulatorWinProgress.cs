/*
 * Plays the win animation of every accumulator that reports a win state, all at once, as one step
 * of the progress sequence. Only the asynchronous path does work; SetProgress is empty, so a
 * synchronous update shows no win.
 */
namespace TelmeRia.Slot.Slot.Slot237.Progress {
    using Slot237.Progress.Data;
    using Slot237.Progress.Accumulator;
    using Shared.Slot.Components.ProgressAccumulator;
    using Monosyne;
    using Monosyne.Actions.Interval;
    using Monosyne.Ext;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
                
    /// <summary>
    /// Анимация выигрыша всех сундуков
    /// </summary>
    public class Slot237AccumulatorWinProgress : IProgress<Slot237ProgressData> {
        private readonly IList<ISlot237ProgressAccumulatorProgressData> _accumulators;
        private readonly IFramePulse _pulse;

        /// <summary>
        /// Конструктор
        /// </summary>
        public Slot237AccumulatorWinProgress(             
            IList<ISlot237ProgressAccumulatorProgressData> accumulators,
            IFramePulse pulse)
        {
            _accumulators = accumulators;
            _pulse = pulse;
        }

        /// <inheritdoc />
        public void SetProgress(Slot237ProgressData data) { }

        /// <inheritdoc />
        public Task SetProgressAsync(Slot237ProgressData data, CancellationToken token) {
            var animation = new List<AbstractIntervalAction>();
            // Accumulators not in a win state are skipped. The order of the list does not matter
            // because the collected actions run in parallel.
            foreach (var accumulator in _accumulators) {
                if (accumulator.IsWinState) {
                    animation.Add(accumulator.GetWinAction());
                }
            }

            var winAction = new ParallelInterval(animation);
            // The returned task is the frame pulse running the combined action under the given
            // token.
            return _pulse.StartActionAsync(winAction, token);
        }
    }
}
