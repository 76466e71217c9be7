/*
 * Regular-spin animation component that uses non-anticipating actions. Start clears lines, loops
 * the regular start sound and spins with the regular config. Stop notifies the landing animators
 * of the Stop state, then builds a NonAnticipatorSlotStopAction that stops each reel on the
 * response's view reels.
 */
using System.Collections.Generic;
using Monosyne.Actions.Interval;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot129.NonAnticipator
{
    internal class NonAnticipatorRegularSpinAnimationComponent : RegularSpinAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public NonAnticipatorRegularSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        /// <summary>
        /// Both the start sound and the spin config come from the regular getters, in contrast to
        /// the free-spin variant.
        /// </summary>
        protected override AbstractIntervalAction CreateStartSpinAnimation()
        {
            return new NonAnticipatorStartSpinAction(
                MachineEnvironment.ReelEngine,
                MachineEnvironment.LineRenderObject,
                GetRegularSoundModel().GetStartSpinSound(),
                GetRegularSpinConfig());
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse r)
        {
            // Informs the landing animators before the stop action exists, so their delays are set
            // up before it builds.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            return new NonAnticipatorSlotStopAction(
                MachineEnvironment.ReelEngine,
                r.ViewReels, 
                GetRegularSpinConfig(), 
                GetRegularSoundModel(),
                _landingAnimators);
        }
    }
}
