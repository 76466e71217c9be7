/*
 * Free-spin counterpart of the bonus stop builder. It updates the landing animators for the Stop
 * state, then creates the Slot144 stop action with the caller's spin config and sound model,
 * allowing at most one winning icon per reel.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.BaseGame.Sound;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components.LandingAnimator;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.AnimationActivators;

namespace TelmeRia.Slot.Slot.Slot144
{
    internal class Slot144FreeSpinAnimationComponent : FreeSpinAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot144FreeSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            // Must run before the action is built, so the action receives animators that have
            // already processed the Stop state.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);

            return new Slot144SlotStopActionWithLanding(MachineEnvironment.ReelEngine,
                response.ViewReels, spinConfig, MachineEnvironment.GameConfig.AnticipationConfig, soundModel,
                MachineEnvironment.AnticipatorActivator.FirstOrDefault(), _landingAnimators, maxWinIconsOnReel:1);
        }
    }
}
