/*
 * Runs when the slot stops. It hands the current and previous spin responses to the landing
 * animators, then starts the slot action on the frame pulse and returns that task.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot223;
using Monosyne;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot288.Animations.Worker
{
    public class Slot288SlotStopWorker : IWorker
    {
        private readonly IFramePulse _framePulse;
        private readonly ISlotActionProvider _slotActionProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot288SlotStopWorker(
            IFramePulse framePulse,
            ISlotActionProvider slotActionProvider,
            IResponseProvider<SpinResponse> responseProvider,
            IList<ILandingAnimator> landingAnimators)
        {
            _framePulse = framePulse;
            _slotActionProvider = slotActionProvider;
            _responseProvider = responseProvider;
            _landingAnimators = landingAnimators;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            // Runs before the action starts, so the animators already hold this response's data
            // when the action plays.
            BaseLandingAnimator.ProcessResponse(_responseProvider.Current, _responseProvider.Previous, _landingAnimators);
            // The returned task comes from StartActionSafeAsync and uses the caller's token.
            return _framePulse.StartActionSafeAsync(_slotActionProvider.GetAction(), token);
        }
    }
}
