/*
 * For each accumulator, looks up that accumulator's wild id on the view reels in the progress
 * data. The accumulator's update animation plays only when that wild is present, and all the
 * animations run together through the frame pulse. The synchronous SetProgress is empty, so
 * updates appear only on the async path.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Slot.Slot.Slot237.Progress.Accumulator;
using TelmeRia.Slot.Slot.Slot237.Progress.Data;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot237.Progress
{
    public class Slot237AccumulatorUpdateProgress : IProgress<Slot237ProgressData>
    {
        private readonly IList<ISlot237ProgressAccumulatorProgressData> _accumulators;
        private readonly IFramePulse _pulse;

        public Slot237AccumulatorUpdateProgress(IList<ISlot237ProgressAccumulatorProgressData> accumulators, IFramePulse pulse)
        {
            _accumulators = accumulators;
            _pulse = pulse;
        }

        public void SetProgress(Slot237ProgressData data)
        {
        }

        public Task SetProgressAsync(Slot237ProgressData data, CancellationToken token)
        {
            var winActions = new List<AbstractIntervalAction>();

            foreach (var accumulator in _accumulators)
            {
                // Only the Count of the found positions is used, so one wild or several give the
                // same animation.
                var wilds = data.ViewReels.Find(accumulator.WildId);
                winActions.Add(GetAccumulatorUpdateAnimation(accumulator, wilds));
            }
            // The list holds exactly one entry per accumulator, because empty cases are filled
            // with placeholders.
            var interval = new ParallelInterval(winActions);
            return _pulse.StartActionAsync(interval, token);
        }

        private AbstractIntervalAction GetAccumulatorUpdateAnimation(ISlot237ProgressAccumulatorProgressData accumulator, IList<IconIndex> wilds)
        {
            // With no wild for this accumulator, a zero-length action takes its slot in the
            // parallel interval.
            if (wilds.Count <= 0)
            {
                return new EmptyIntervalAction(0);
            }

            return accumulator.GetUpdateAction();
        }
    }
}
