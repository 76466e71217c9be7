/*
 * Drives the slot 283 regular spin stop. First it passes the stop state to the landing animators,
 * then it builds one anticipation-aware stop action for each reel engine and chains them into a
 * series. It also serves as an ISlotActionProvider, which returns that same stop action for the
 * current response.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Common.SuperStack;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Slot.Slot151.Animations;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot283.Animations
{
  internal class Slot283RegularSpinAnimationComponent :
    MultiEngineRegularSpinAnimationComponent,
    ISlotActionProvider
  {
    private readonly IList<ILandingAnimator> _landingAnimators;

    public Slot283RegularSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
    {
      this._landingAnimators = landingAnimators;
    }

    protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
    {
      // The landing animators are updated before the stop actions are built, because the same list
      // is then passed to every per-engine stop action.
      BaseLandingAnimator.ProcessResponse(this.GameStateMachine.Stop, this._landingAnimators);
      // The factory is called once for each engine index i, pairing engine i with sub view reels
      // i, game config i and anticipator i.
      return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(this._reelEngines, this._gameConfigs, i => new Slot151SlotStopActionWithManyScatters(this._reelEngines[i], this._responseHolder.SubViewReels[i], this._gameConfigs[i].FreeSpinConfig, this._gameConfigs[i].AnticipationConfig, this.GetRegularSoundModel(), this.MachineEnvironment.AnticipatorActivator[i], this._landingAnimators, 1, i));
    }

    public AbstractIntervalAction GetAction()
    {
      // Each call builds a new stop action and runs ProcessResponse on the landing animators
      // again.
      return CreateSlotStopAction(CurrentResponse);
    }
  }
}
