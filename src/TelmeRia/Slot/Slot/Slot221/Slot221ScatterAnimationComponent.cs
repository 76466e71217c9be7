/*
 * Swaps the scatter win's stop action for a sequential anticipated stop that also plays the
 * landing animations.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne.Actions.Interval;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;

namespace TelmeRia.Slot.Slot.Slot221
{
    /// <summary>
    /// The scatter win of slot 221: its spin stops with the landing animations, as the regular spin's.
    /// </summary>
    public class Slot221ScatterAnimationComponent : ScatterAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot221ScatterAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            // The Stop state and the animator list go to BaseLandingAnimator before the action is
            // built; the same list is then handed to the action.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            // Only the first anticipator activator is used; if there are none, or the list itself
            // is null, null is passed.
            return new SequentialAnticipatedSlotStopActionWithLandingAnimation(0, MachineEnvironment.ReelEngine, response.ViewReels, spinConfig,
                MachineEnvironment.GameConfig.AnticipationConfig, soundModel, MachineEnvironment.AnticipatorActivator?.FirstOrDefault(), _landingAnimators);
        }
    }
}
