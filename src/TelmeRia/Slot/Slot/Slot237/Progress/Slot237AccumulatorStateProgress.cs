/*
 * Writes the progress data into every accumulator. The synchronous path then starts reset and
 * activate animations without waiting for them. The async path only updates state and returns a
 * task that is already complete.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot237.Progress.Accumulator;
using TelmeRia.Slot.Slot.Slot237.Progress.Data;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Slots.Common.Helpers;
using Slots.Common.Logging;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot237.Progress
{
    public class Slot237AccumulatorStateProgress : IProgress<Slot237ProgressData>
    {
        private readonly IList<ISlot237ProgressAccumulatorProgressData> _accumulators;
        private readonly IFramePulse _pulse;

        public Slot237AccumulatorStateProgress(IList<ISlot237ProgressAccumulatorProgressData> accumulators, IFramePulse pulse)
        {
            _accumulators = accumulators;
            _pulse = pulse;
        }

        public void SetProgress(Slot237ProgressData data)
        {
            _accumulators.ForEach(a => a.SetProgressState(data));
            var actions = _accumulators.Select(a => a.GetActivateAction());

            // The returned tasks are discarded, so each reset and its activate are ordered only by
            // start order, not by awaiting.
            _accumulators.ForEach(a => _pulse.StartActionAsync(a.GetResetAction()));
            actions.ForEach(a => _pulse.StartActionAsync(a));
        }

        public Task SetProgressAsync(Slot237ProgressData data, CancellationToken token)
        {
            // The state is applied before returning. The result is a completed task with the token
            // attached through WithCancellation.
            _accumulators.ForEach(a => a.SetProgressState(data));
            return Task.FromResult(1).WithCancellation(token);
        }
    }
}
