/*
 * Builds the reel stop for regular spins so that the landing animators play while the reels stop.
 * First the shared animators are handed the game state machine's Stop through
 * BaseLandingAnimator.ProcessResponse. Then the same list goes to a sequential anticipated stop
 * action, together with the regular spin config, the anticipation config, the sound model, and the
 * first anticipator activator, or the default value when there is none.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot156
{
    internal class Slot156RegularSpinAnimationComponent : RegularSpinAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot156RegularSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // ProcessResponse runs before the stop action is built, so the animators are already
            // prepared when they are handed over.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            
            return new SequentialAnticipatedSlotStopActionWithLandingAnimation(0,
                MachineEnvironment.ReelEngine, response.ViewReels, GetRegularSpinConfig(),
                MachineEnvironment.GameConfig.AnticipationConfig, GetRegularSoundModel(),
                MachineEnvironment.AnticipatorActivator.FirstOrDefault(),
                _landingAnimators
            );
        }
    }
}
