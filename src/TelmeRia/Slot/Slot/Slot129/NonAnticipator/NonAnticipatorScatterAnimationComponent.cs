/*
 * Scatter animation component whose stop step notifies the landing animators of the Stop state. It
 * then stops the reels with a NonAnticipatorSlotStopAction using the regular spin config and sound
 * model.
 */
using System.Collections.Generic;
using Monosyne.Actions.Interval;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components.LandingAnimator;

namespace TelmeRia.Slot.Slot.Slot129.NonAnticipator
{
    internal class NonAnticipatorScatterAnimationComponent : ScatterAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public NonAnticipatorScatterAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // Same ordering as the regular and free-spin components: animators first, then
            // stop-action construction.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            return new NonAnticipatorSlotStopAction(
                MachineEnvironment.ReelEngine,
                response.ViewReels, 
                GetRegularSpinConfig(), 
                GetRegularSoundModel(),
                _landingAnimators);
        }
    }
}
