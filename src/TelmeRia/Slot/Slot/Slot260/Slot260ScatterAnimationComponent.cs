/*
 * A scatter animation variant whose slot stop action stops the reels one after another from reel
 * 0. It adds anticipation and landing animations and passes along the current response's view
 * reels, the regular spin config and the regular sound model.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Scene;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot260
{
    internal class Slot260ScatterAnimationComponent : ScatterAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot260ScatterAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }
        
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // The landing animators are processed with the Stop state before the stop action is
            // created. The same list is then passed into that action.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            
            // The starting reel index is 0, so the sequential stop begins at the first reel.
            var reelIndex = 0;

            return new Actions.Stop.SequentialAnticipatedSlotStopActionWithLandingAnimation(reelIndex
                ,MachineEnvironment.ReelEngine
                ,response.ViewReels
                ,GetRegularSpinConfig(), MachineEnvironment.GameConfig.AnticipationConfig
                ,GetRegularSoundModel()
                ,MachineEnvironment.AnticipatorActivator?.FirstOrDefault()
                ,_landingAnimators
                ,true);
        }
    }
}
