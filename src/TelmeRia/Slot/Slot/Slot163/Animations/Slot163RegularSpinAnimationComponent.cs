/*
 * Builds the stop action for regular spins on this multi-engine slot. The landing animators first
 * process the stop state's response. Then one Slot147 stop action per reel engine is chained in
 * series with anticipation, each given its engine, sub-view reels, spin and anticipation configs,
 * regular sound model, anticipator and the landing animators, and no anticipation sound.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot142.Animations;
using TelmeRia.Slot.Slot.Slot147.Animations.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot163.Animations
{
    internal class Slot163RegularSpinAnimationComponent : Slot142RegularSpinAnimationComponent
    {
        public Slot163RegularSpinAnimationComponent(IList<ILandingAnimator> landingAnimators) : base(landingAnimators)
        {
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse r)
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
                    _landingAnimators, true, null));
        }
    }
}
