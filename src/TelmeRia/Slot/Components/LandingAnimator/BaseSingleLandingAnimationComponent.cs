/*
 * Builds the landing animation for the machine's single reel engine, engine index 0, and adds it
 * to the inherited animator list. The animator reads view reels lazily from the Stop state's
 * current response, so each call sees the response of the spin being stopped.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using ReelsEngine;
using TelmeRia.Core;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Components.LandingAnimator
{
  internal class BaseSingleLandingAnimationComponent<TLandingAnimator> : BaseLandingAnimationComponent<TLandingAnimator> where TLandingAnimator : BaseLandingAnimator
  {
    public BaseSingleLandingAnimationComponent(bool playLandingAfterStopPressed, params int[] iconsIds)
        : base(0.GetArray<int>(), playLandingAfterStopPressed, iconsIds)
    {
    }

    public override void Initialize()
    {
      _landingAnimators.Add(
          CreateLandingAnimator(
              MachineEnvironment.ReelEngine,
              0,
              MachineEnvironment.GameInfo.gameSubTypeId,
              () => GameStateMachine.Stop.CurrentResponse.ViewReels,
              MachineEnvironment.SoundsScene,
              MachineEnvironment.IconModel,
              _playLandingAfterStopPressed,
              _iconsIds));
    }
  }
}
