/*
 * Landing animator that allows landing on a reel only when that reel shows a tracked icon and a
 * win of MinimumLandingIconsToWin icons is still reachable, as judged by a LandingCalculator.
 * Initialize must run before ProcessResponse, because the calculator is built there and each
 * response's view reels are passed to it before icons are recorded.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using Monosyne.Components;
using ReelsEngine;

namespace TelmeRia.Slot.Components.LandingAnimator
{
  internal class ConditionalLandingAnimator : BaseLandingAnimator
  {
    protected readonly int _reelCount;
    protected LandingCalculator _landingCalculator;

    /// <summary>
    /// By default three tracked icons make a win.
    /// </summary>
    protected virtual int MinimumLandingIconsToWin => 3;

    public ConditionalLandingAnimator(
        ReelEngine reelEngine,
        int engineIndex,
        int gameSubTypeId,
        System.Func<List<List<int>>> viewReelsGetter,
        bool playLandingAfterStopPressed,
        params int[] iconsIds) :
        base(reelEngine, engineIndex, gameSubTypeId, viewReelsGetter, playLandingAfterStopPressed, iconsIds)
    {
      _reelCount = reelEngine.ReelConfig.ReelCount;
    }

    public override void Initialize(GameComponent soundsScene, IIconModel iconModel)
    {
      base.Initialize(soundsScene, iconModel);
      var maxIconsOnReels = CreateMaxIconsOnReels(_reelCount);
      // The calculator is built after base initialization and uses the virtual minimum, so
      // subclasses that set it in their constructor are already in effect here.
      _landingCalculator = CreateLandingCalculator(maxIconsOnReels, _iconsIds, MinimumLandingIconsToWin);
    }

    /// <summary>
    /// By default each reel can contribute at most one tracked icon toward the win.
    /// </summary>
    protected virtual int[] CreateMaxIconsOnReels(int reelCount) => Enumerable.Repeat(1, reelCount).ToArray();

    protected virtual LandingCalculator CreateLandingCalculator(IList<int> maxLandingIconsOnReels, IList<int> iconsIds, int minIconsToWin) =>
        new LandingCalculator(maxLandingIconsOnReels, iconsIds, minIconsToWin);

    protected override void CalculateLandingConditions(List<List<int>> viewReels)
    {
      _landingCalculator.ProcessViewReels(viewReels);
    }

    protected override bool IsLandingAllowedForReel(int reelIndex) => _landingCalculator.IsLandingAllowed(reelIndex);
  }
}
