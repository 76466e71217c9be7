/*
 * Plays, at the same time, a reset-then-activate animation for each accumulator that is not in its
 * win state. The returned task completes when the frame pulse finishes the combined interval. The
 * synchronous SetProgress is empty, so only the async path shows anything. The accumulator list
 * passed to the constructor is kept as-is and read on every call.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Slot.Slot.Slot237.Progress.Accumulator;
using TelmeRia.Slot.Slot.Slot237.Progress.Data;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Slots.Common.Utils;
using Slots.Common.DependencyInjection;
using Slots.Common.Logging;

namespace TelmeRia.Slot.Slot.Slot237.Progress
{
    public class Slot237AccumulatorActivateProgress : IProgress<Slot237ProgressData>
    {
        private readonly IList<ISlot237ProgressAccumulatorProgressData> _accumulators;
        private readonly IFramePulse _pulse;

        public Slot237AccumulatorActivateProgress(IList<ISlot237ProgressAccumulatorProgressData> accumulators, IFramePulse pulse)
        {
            _accumulators = accumulators;
            _pulse = pulse;
        }

        public void SetProgress(Slot237ProgressData data)
        {
        }

        public Task SetProgressAsync(Slot237ProgressData data, CancellationToken token)
        {
            var actions = new List<AbstractIntervalAction>();
            foreach (var accumulator in _accumulators)
            {
                // Accumulators already in their win state keep their current look and get no
                // animation here.
                if (!accumulator.IsWinState)
                {
                    // Reset runs first and activate runs after it inside each sequence, so an
                    // activated accumulator always starts from its reset state.
                    actions.Add(new SequenceInterval(accumulator.GetResetAction(), accumulator.GetActivateAction()));
                }
            }

            var interval = new ParallelInterval(actions);
            return _pulse.StartActionAsync(interval, token);
        }
    }
}
