/*
 * Builds the bonus-game reel-stop action. It first lets the shared landing animators process the
 * Stop state, then passes them to a Slot144 stop action that allows up to four winning icons per
 * reel.
 */
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.BaseGame.Sound;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components.LandingAnimator;
using Monosyne.Actions.Interval;
using System.Collections.Generic;
using System.Linq;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.AnimationActivators;

namespace TelmeRia.Slot.Slot.Slot144
{
    internal class Slot144BonusAnimationComponent : BonusAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot144BonusAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // This runs before the stop action is constructed, so the animators have already
            // processed the Stop state when the action receives them.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);

            // FirstOrDefault gives the first registered anticipation activator, or null when none
            // is registered. The free-spin variant passes 1 for maxWinIconsOnReel.
            return new Slot144SlotStopActionWithLanding(MachineEnvironment.ReelEngine,
                response.ViewReels, GetRegularSpinConfig(), MachineEnvironment.GameConfig.AnticipationConfig, GetRegularSoundModel(),
                MachineEnvironment.AnticipatorActivator.FirstOrDefault(), _landingAnimators, maxWinIconsOnReel:4);
        }
    }
}
