/*
 * Bonus-round animation for a multi-engine slot. Its stop step lands the reels of each engine in
 * series, with anticipation and with the landing animators supplied at construction.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Scale;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot125.Animations
{
    internal class Slot125BonusAnimationComponent : MultiEngineScaleBonusAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot125BonusAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse r)
        {
            // The landing animators are given the stop state at the moment the stop action is
            // created, before any reel of the series lands.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            // Each engine gets its own stop action, whose spin config comes from the current slot
            // state for that engine's game config and whose sound is the regular sound model.
            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(
                _reelEngines, _gameConfigs,
                i =>
                    new SequentialAnticipatedSlotStopActionWithLandingAnimation(i, _reelEngines[i], _responseHolder.SubViewReels[i],
                        MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]), _gameConfigs[i].AnticipationConfig,
                        GetRegularSoundModel(),
                        MachineEnvironment.AnticipatorActivator[i], _landingAnimators, true));
        }
    }
}
