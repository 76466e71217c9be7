/*
 * Plays the win animation of each accumulator in win state, one after another. The caller is held
 * for the configured hat animation duration, not until the sequence ends. The sequence runs under
 * a token source owned by this class, so it keeps running after the call returns. The next call
 * cancels it, whether or not that call has win animations of its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.Progress;
using TelmeRia.Slot.Slot.Slot237.Progress.Accumulator;
using TelmeRia.Slot.Slot.Slot237.Progress.Data;

namespace TelmeRia.Slot.Slot.Slot277.Progress
{
    public class Slot277AccumulatorWinProgress : TelmeRia.Shared.Slot.Components.ProgressAccumulator.IProgress<Slot237ProgressData>
    {
        private readonly IList<ISlot237ProgressAccumulatorProgressData> _accumulators;
        private readonly ISlot277ProgressConfig _progressConfig;
        private readonly IFramePulse _pulse;
        /// <summary>
        /// Replaced on each call that starts a win sequence. Its token belongs only to that
        /// sequence and not to the caller's token.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        public Slot277AccumulatorWinProgress(IList<ISlot237ProgressAccumulatorProgressData> accumulators, ISlot277ProgressConfig progressConfig,
            IFramePulse pulse)
        {
            _accumulators = accumulators;
            _progressConfig = progressConfig;
            _pulse = pulse;
            _cancellationTokenSource = new CancellationTokenSource();
        }

        public void SetProgress(Slot237ProgressData data)
        {
        }

        public async Task SetProgressAsync(Slot237ProgressData data, CancellationToken token)
        {
            // Cancels first, so even a call with no win-state accumulators stops the sequence
            // started by the previous call.
            _cancellationTokenSource.Cancel();
            
            var animations = new List<AbstractIntervalAction>();

            foreach (var accumulator in _accumulators)
            {
                if (accumulator.IsWinState)
                    animations.Add(accumulator.GetWinAction());
            }
            
            if (animations.Any())
            {
                _cancellationTokenSource = new CancellationTokenSource();
                
                // Checked before the sequence starts, so a caller that is already cancelled starts
                // no animation.
                token.ThrowIfCancellationRequested();
                // Not awaited: the sequence runs on its own token while the call waits a fixed
                // time below.
                _pulse.StartActionSafeAsync(new SequenceInterval(animations), _cancellationTokenSource.Token);

                // The caller's token stops only this wait, and the wait's length does not depend
                // on how many win animations were queued.
                await GameTimer.Wait(_progressConfig.HatAnimationIterationDuration, pulse: _pulse, token: token);
            }
        }
    }
}
