/*
 * Builds the bonus spin's stop action for a multi-engine machine: the shared landing animators
 * first take the Stop state's response, then every engine gets its own anticipated stop with
 * landing animation, combined into one parallel action.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Scale;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot242.Animations
{
    /// <summary>
    /// The bonus spin stops as slot 242's other spins do: every engine in parallel with anticipation, the landing
    /// animators primed with the Stop state's response.
    /// </summary>
    internal class Slot242BonusAnimationComponent : MultiEngineScaleBonusAnimationComponent
    {
        /// <summary>
        /// The same list goes to ProcessResponse and to every engine's stop action, so all engines
        /// use animators primed by one call.
        /// </summary>
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot242BonusAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // This runs before any stop action is built, so the animators hold the response before
            // an engine can land.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            // For engine index i, the lambda takes the i-th reel engine, sub-view reels, game
            // config and anticipator activator.
            return MultiEngineUtils.CreateActicipationAllEnginesParallelAction(_reelEngines, _gameConfigs, i =>
                new SequentialAnticipatedSlotStopActionWithLandingAnimation(i, _reelEngines[i], _responseHolder.SubViewReels[i],
                    MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]), _gameConfigs[i].AnticipationConfig,
                    GetRegularSoundModel(), MachineEnvironment.AnticipatorActivator[i], _landingAnimators, true));
        }
    }
}
