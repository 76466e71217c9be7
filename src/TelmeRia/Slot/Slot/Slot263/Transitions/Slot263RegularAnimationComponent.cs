/*
 * Builds the reel-stop action for regular spins of this slot. It uses the same anticipated
 * stop-with-landing action as the free-spin component, takes the spin config and sound model from
 * the Slot221 base's regular getters, and adds the configured anticipation list. Landing animators
 * are processed for the Stop state first.
 */
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.SlotCommon.Slot222.Config;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot221;
using TelmeRia.Slot.Slot.Slot222.Animations;
using Monosyne.Actions.Interval;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot263.Transitions
{
    internal class Slot263RegularAnimationComponent : Slot221RegularAnimationComponent
    {
        private readonly IList<int> _anticipationMaxIconForWin;

        public Slot263RegularAnimationComponent(
            IList<ILandingAnimator> landingAnimators,
            ISlot222AnticipationMaxIconForWinConfig anticipationMaxIconForWinConfig)
            : base(landingAnimators)
        {
            // Passed unchanged as the last constructor argument of the stop action below.
            _anticipationMaxIconForWin = anticipationMaxIconForWinConfig.AnticipationMaxIconForWin;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // Uses the base class's landing animator list, the same one later handed to the stop
            // action, so the Stop state is applied before that action exists.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);

            return new Slot222SequentialAnticipatedSlotStopActionWithLandingAnimation(
                0,
                MachineEnvironment.ReelEngine,
                response.ViewReels,
                GetRegularSpinConfig(),
                MachineEnvironment.GameConfig.AnticipationConfig,
                GetRegularSoundModel(),
                MachineEnvironment.AnticipatorActivator.FirstOrDefault(),
                _landingAnimators,
                true,
                _anticipationMaxIconForWin);
        }
    }
}
