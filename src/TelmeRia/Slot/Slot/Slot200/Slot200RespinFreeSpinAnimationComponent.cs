/*
 * Builds the stop action for respin and free spin rounds across all reel engines. It first passes
 * the Stop state and the injected landing animators to BaseLandingAnimator.ProcessResponse. It
 * then creates one anticipated, landing-animated stop action per engine and combines them into a
 * single parallel action.
 */
#nullable disable
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using TelmeRia.Shared.Slot;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot200
{
  internal class Slot200RespinFreeSpinAnimationComponent : MultiEngineRespinFreeSpinAnimationComponent
  {
    /// <summary>
    /// Shared by every engine's stop action and by the ProcessResponse call.
    /// </summary>
    protected readonly IList<ILandingAnimator> LandingAnimators;

    public Slot200RespinFreeSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
    {
      LandingAnimators = landingAnimators;
    }
    
    protected override AbstractIntervalAction CreateSlotStopAction(
      SpinResponse response, ISpinConfig spinConfig, IReelSoundModel soundModel)
    {
      // Runs before the stop actions are created, so the animators have handled the Stop state
      // before any reel uses them.
      BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, LandingAnimators);
      
      var reelEngines = this._reelEngines;
      return MultiEngineUtils.CreateAllEnginesParallelAction(reelEngines, i =>
      {
        // Engine i gets its own reel engine, sub view reels, free spin and anticipation configs,
        // and anticipator. All engines share the same sound model and landing animators.
        return new SequentialAnticipatedSlotStopActionWithLandingAnimation(
          i,
          this._reelEngines[i],
          this._responseHolder.SubViewReels[i],
          this._gameConfigs[i].FreeSpinConfig,
          this._gameConfigs[i].AnticipationConfig,
          soundModel,
          MachineEnvironment.AnticipatorActivator[i],
          LandingAnimators);
      });
    }
  }
}
