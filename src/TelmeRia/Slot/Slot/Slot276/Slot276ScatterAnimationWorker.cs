/*
 * Plays the scatter action from the injected action provider on the frame pulse, returned as an
 * awaitable task wrapped so that the token can cancel the wait.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Actions;
using Core.Utils;
using Slots.Common.Helpers;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot276
{
    internal class Slot276ScatterAnimationWorker : IWorker
    {
        private readonly ISlotActionProvider _actionProvider;
        private readonly Monosyne.IFramePulse _framePulse;

        public Slot276ScatterAnimationWorker(ISlotActionProvider actionProvider, Monosyne.IFramePulse framePulse)
        {
            _actionProvider = actionProvider;
            _framePulse = framePulse;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            // The provider is asked for the action on every call rather than once at construction.
            return _framePulse.StartActionSafeAsync(_actionProvider.GetAction(), token).WithCancellation(token);
        }
    }
}
