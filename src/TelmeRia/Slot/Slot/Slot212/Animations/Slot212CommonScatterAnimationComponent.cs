/*
 * Scatter animation component whose stop action runs every engine's stop action in series with
 * anticipation. Each engine's stop also drives the shared landing animators.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot212.Animations
{
    class Slot212CommonScatterAnimationComponent : MultiEngineScatterAnimationComponent
    {        
        /// <summary>
        /// Shared with each per-engine stop action and given the stop state in
        /// CreateSlotStopAction.
        /// </summary>
        protected readonly IList<ILandingAnimator> _landingAnimators;
        protected readonly bool _isUseAnticipation;

        public Slot212CommonScatterAnimationComponent(IList<ILandingAnimator> landingAnimators, bool useAnticipation = false)
        {
            _landingAnimators = landingAnimators;
            _isUseAnticipation = useAnticipation;
        }

        /// <summary>
        /// The landing animators receive the stop state before any engine's stop action is built.
        /// </summary>
        protected override Monosyne.Actions.Interval.AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            
            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines, _gameConfigs,
                CreateSingleEngineStopAction);
        }

        /// <summary>
        /// Virtual, so derived components can change a single engine's stop. Each call combines
        /// that engine's reel engine, sub-view reels, spin config, anticipation config and
        /// anticipator activator with the regular sound model and the shared landing animators.
        /// </summary>
        protected virtual Monosyne.Actions.Interval.AbstractIntervalAction CreateSingleEngineStopAction(int engineIndex)
        {
            return new SequentialAnticipatedSlotStopActionWithLandingAnimation(engineIndex,
                _reelEngines[engineIndex],
                _responseHolder.SubViewReels[engineIndex],
                MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[engineIndex]),
                _gameConfigs[engineIndex].AnticipationConfig,
                GetRegularSoundModel(),
                MachineEnvironment.AnticipatorActivator[engineIndex],
                _landingAnimators,
                _isUseAnticipation,
                null);
        }
    }
}
