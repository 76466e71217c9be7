/*
 * Builds the regular spin stop step with landing animations. The shared animator list is first
 * processed against the current stop state, then every engine is stopped in parallel. Each engine
 * uses a stop action without anticipation that receives the same animator list.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Slot.Slot129.NonAnticipator;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot190.Animations
{
    internal class Slot190RegularSpinAnimationComponent : MultiEngineRegularSpinAnimationComponent
    {
        protected readonly IList<ILandingAnimator> _landingAnimators;

        public Slot190RegularSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse r)
        {
            // This runs while the action is being created, before any engine starts to stop.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);

            return MultiEngineUtils.CreateAllEnginesParallelAction(
                _reelEngines,
                i => new NonAnticipatorSlotStopAction(
                    _reelEngines[i],
                    _responseHolder.SubViewReels[i],
                    MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]),
                    GetRegularSoundModel(),
                    _landingAnimators));
        }
    }
}
