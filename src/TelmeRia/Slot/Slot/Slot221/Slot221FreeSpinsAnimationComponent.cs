/*
 * Builds the stop action for each free spin. The landing animators get the Stop state first, then
 * a sequential anticipated stop is made for engine 0 with the response's view reels and those same
 * animators, so they can play landings as each reel stops.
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
    /// The free spins of slot 221: every free spin (and the spin that wins them) stops with the
    /// landing animations, as the regular spin's.
    /// </summary>
    public class Slot221FreeSpinsAnimationComponent : FreeSpinAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot221FreeSpinsAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            // This runs before the stop action is built, so the animators are set for this stop.
            // The anticipator passed on is the first activator, or null when the activator list is
            // null or empty.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            return new SequentialAnticipatedSlotStopActionWithLandingAnimation(0, MachineEnvironment.ReelEngine, response.ViewReels, spinConfig,
                MachineEnvironment.GameConfig.AnticipationConfig, soundModel, MachineEnvironment.AnticipatorActivator?.FirstOrDefault(), _landingAnimators);
        }
    }
}
