/*
 * Ends the bonus round by stopping every reel engine, one after another with anticipation, through
 * a Slot147SlotStopAction that also drives the landing animators passed in through the
 * constructor.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Scale;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot147.Animations {
  internal class Slot147BonusAnimationComponent : MultiEngineScaleBonusAnimationComponent {
    private readonly IList<ILandingAnimator> _landingAnimators;

    public Slot147BonusAnimationComponent(IList<ILandingAnimator> landingAnimators) {
      _landingAnimators = landingAnimators;
    }

    protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse r) {
      // The landing animators are given the stop-state response before any stop action is built,
      // so they are ready when each per-engine action built below receives the same list.
      BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
      
      return _reelEngines.CreateAnticipationAllEnginesSeriesAction(_gameConfigs,
        i => {
          return new Actions.Slot147SlotStopAction(i, _reelEngines[i],
            _responseHolder.SubViewReels[i], _slotState.GetSpinConfig(_gameConfigs[i]),
            _gameConfigs[i].AnticipationConfig, GetRegularSoundModel(),
            MachineEnvironment.AnticipatorActivator[i], _landingAnimators, true);
        });
    }
  }
}
