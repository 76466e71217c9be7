/*
 * Builds the regular-spin reel stop for this slot with a stop action that spaces out reel landings
 * and plays landing animations.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components.LandingAnimator;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot159.Animation
{
    internal class Slot159RegularSpinAnimationComponent : RegularSpinAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot159RegularSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // The animators are prepared against the Stop state before they are passed into the
            // stop action.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);

            // Anticipation is on and no start-anticipation sound is passed.
            return new Slot159SlotStopAction(MachineEnvironment.ReelEngine, response.ViewReels, GetRegularSpinConfig(), MachineEnvironment.GameConfig.AnticipationConfig, GetRegularSoundModel(), MachineEnvironment.AnticipatorActivator.FirstOrDefault(), _landingAnimators, true, null);
        }
    }
}
