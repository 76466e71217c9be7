/*
 * Regular-spin animation for Slot185 that replaces the reel stop step with a
 * Slot185SlotStopAction. Before building it, the component passes its landing animators to
 * BaseLandingAnimator.ProcessResponse with the Stop state. The action gets engine index 0, the
 * response's view reels, the regular spin config and sound model, the first anticipator activator
 * or null if there is none, the same animators, and anticipation turned on.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components.LandingAnimator;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot185.FarmMarket.Animations
{
    internal class Slot185RegularSpinAnimationComponent : RegularSpinAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot185RegularSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // Same animator list as the stop action below; the Stop state is processed before the
            // action exists.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            return new Slot185SlotStopAction(
                0,
                MachineEnvironment.ReelEngine,
                response.ViewReels,
                GetRegularSpinConfig(),
                MachineEnvironment.GameConfig.AnticipationConfig,
                GetRegularSoundModel(),
                MachineEnvironment.AnticipatorActivator.FirstOrDefault(),
                _landingAnimators,
                true);
        }
    }
}
