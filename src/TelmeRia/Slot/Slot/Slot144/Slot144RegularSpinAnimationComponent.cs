/*
 * Replaces the regular-spin reel-stop action with Slot144SlotStopActionWithLanding, which adds the
 * landing animators' per-reel delays to each stop. BaseLandingAnimator.ProcessResponse runs first,
 * for the Stop state, on the same animators the stop action later asks for delays.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components.LandingAnimator;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot144
{
    class Slot144RegularSpinAnimationComponent : RegularSpinAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot144RegularSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            // The final 0 is maxWinIconsOnReel, so IsLose assumes the reels still to stop can add
            // no icons.
            return new Slot144SlotStopActionWithLanding(MachineEnvironment.ReelEngine,
                response.ViewReels, GetRegularSpinConfig(), MachineEnvironment.GameConfig.AnticipationConfig,
                GetRegularSoundModel(), MachineEnvironment.AnticipatorActivator.FirstOrDefault(), _landingAnimators, 0);
        }
    }
}
