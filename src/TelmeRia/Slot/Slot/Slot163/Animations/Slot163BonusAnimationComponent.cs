/*
 * Stops the reels for slot 163 once a spin response arrives: the landing animators are told the
 * machine is stopping, then a stop action is built for each reel engine from its own sub-view
 * reels, spin config and anticipation settings.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot147.Animations.Actions;
using TelmeRia.Slot.Slot.Slot138;
using TelmeRia.Slot.Slot.Slot142.Animations;
using Monosyne.Actions.Interval;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot163.Animations
{
    internal class Slot163BonusAnimationComponent : Slot142BonusAnimationComponent
    {
        public Slot163BonusAnimationComponent(IList<ILandingAnimator> landingAnimators) : base(landingAnimators)
        {
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse r)
        {
            // This call comes before the stop actions are built, so the animators get the Stop
            // state first.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);

            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines, _gameConfigs, i => new Slot147SlotStopAction(i, _reelEngines[i], _responseHolder.SubViewReels[i], MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]), _gameConfigs[i].AnticipationConfig, GetRegularSoundModel(), MachineEnvironment.AnticipatorActivator[i], _landingAnimators, true));
        }
    }
}
