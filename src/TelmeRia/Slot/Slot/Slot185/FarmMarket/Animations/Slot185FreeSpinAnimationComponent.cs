/*
 * Free-spin animation for Slot185 that replaces the reel stop step with a Slot185SlotStopAction.
 * First it passes its landing animators to BaseLandingAnimator.ProcessResponse with the Stop
 * state. It builds the action from the response's view reels using GetRegularSpinConfig and
 * GetRegularSoundModel, not the spinConfig and soundModel parameters. It also uses engine index 0,
 * the first anticipator activator or null, and anticipation turned on.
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
    internal class Slot185FreeSpinAnimationComponent : FreeSpinAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot185FreeSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response,
            ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            // Runs before the action is built, on the same animator list the action receives.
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
