/*
 * A worker that plays the slot action supplied by ISlotActionProvider on the frame pulse. Its task
 * ends when the action finishes or the token is cancelled.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Actions;
using Core.Utils;
using Slots.Common.Helpers;
using Monosyne;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot276.Progressive
{
    public class Slot276ScatterWinAnimationWorker : IWorker
    {
        private readonly ISlotActionProvider _actionProvider;
        private readonly IFramePulse _framePulse;

        public Slot276ScatterWinAnimationWorker(
            ISlotActionProvider actionProvider,
            IFramePulse framePulse)
        {
            _actionProvider = actionProvider;
            _framePulse = framePulse;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            // The provider is asked for an action on each call, so every run may play a different
            // action.
            return _framePulse.StartActionAsync(_actionProvider.GetAction(), token).WithCancellation(token);
        }
    }
}
