/*
 * Worker for the stop-to-bonus step. It plays the Slot283 regular-spin stop action and then the
 * line action from the Slot261 provider, one after the other on the frame pulse, using the same
 * cancellation token for both.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot261.Animations;
using TelmeRia.Slot.Slot.Slot283.Animations;
using Monosyne;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot283.Workers
{
    class Slot283StopToBonusWorker : IWorker
    {
        private readonly IFramePulse _framePulse;
        private readonly Slot261AutoSpinLineActionProvider _lineActionProvider;
        private readonly Slot283RegularSpinAnimationComponent _slotActionProvider;



        public Slot283StopToBonusWorker(IFramePulse framePulse,
            Slot261AutoSpinLineActionProvider lineActionProvider,
            Slot283RegularSpinAnimationComponent slotActionProvider)
        {
            _framePulse = framePulse;
            _lineActionProvider = lineActionProvider;
            _slotActionProvider = slotActionProvider;
        }
        public async Task DoWorkAsync(CancellationToken token)
        {
            await _framePulse.StartActionSafeAsync(action: _slotActionProvider.GetAction(), token);
            // Returning here skips the line action once the token is cancelled, so a cancelled
            // stop never starts the second animation.
            if (token.IsCancellationRequested)
            {
                return;
            }
            await _framePulse.StartActionSafeAsync(action: _lineActionProvider.GetAction(), token);
        }
    }
}
