/*
 * Worker that plays the Slot283 regular-spin stop action on the frame pulse. Its task completes
 * when that action finishes or the token cancels it. A new action is requested from the animation
 * component on every run.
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
    class Slot283SlotStopWorker : IWorker
    {
        private readonly IFramePulse _framePulse;
        private readonly Slot283RegularSpinAnimationComponent _slotActionProvider;


        public Slot283SlotStopWorker(IFramePulse framePulse, Slot283RegularSpinAnimationComponent slotActionProvider)
        {
            _framePulse = framePulse;
            _slotActionProvider = slotActionProvider;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            var slotAction = _slotActionProvider.GetAction();
            return _framePulse.StartActionSafeAsync(action: slotAction, token);
        }
    }
}
