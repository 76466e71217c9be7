/*
 * Scatter-spin version of the same stop sequence. The landing animators process the stop state's
 * response, then per-engine Slot147 stop actions are chained in series with anticipation. Unlike
 * the regular component, it passes _anticipationSound to each action.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot142.Animations;
using TelmeRia.Slot.Slot.Slot147.Animations.Actions;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot163.Animations
{
    internal class Slot163ScatterAnimationComponent : Slot142ScatterAnimationComponent
    {
        /// <summary>
        /// Handed to each engine's stop action as its anticipation sound. It is protected so
        /// derived components can supply it.
        /// </summary>
        protected ISoundPlayerWrapper _anticipationSound;
        
        public Slot163ScatterAnimationComponent(IList<ILandingAnimator> landingAnimators) : base(landingAnimators)
        {
        }
        
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // This runs before the actions are built, so the animators already hold the stop
            // response when the engines stop.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines,
                _gameConfigs, i => new Slot147SlotStopAction(i, _reelEngines[i],
                    _responseHolder.SubViewReels[i],
                    MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]),
                    _gameConfigs[i].AnticipationConfig,
                    GetRegularSoundModel(), MachineEnvironment.AnticipatorActivator[i],
                    _landingAnimators, true, _anticipationSound));
        }
    }
}
