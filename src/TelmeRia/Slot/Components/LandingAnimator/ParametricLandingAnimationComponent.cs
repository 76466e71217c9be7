/*
 * Landing animation component that adds a minimum icon count for a win and an optional per-reel
 * maximum to the constructor arguments it hands out for each animator. The sounds scene and icon
 * model are left out of the argument array.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using Monosyne.Components;
using ReelsEngine;

namespace TelmeRia.Slot.Components.LandingAnimator
{
  internal class ParametricLandingAnimationComponent<TLandingAnimator> : BaseLandingAnimationComponent<TLandingAnimator>
      where TLandingAnimator : BaseLandingAnimator
  {
    protected readonly int[] _maxIconOnReel;
    /// <summary>
    /// Passed straight through as the animator's minimum number of icons for a win.
    /// </summary>
    protected readonly int _minIconsToWin;

    public ParametricLandingAnimationComponent(IList<int> enginesIndexes, bool playLandingAfterStopPressed, int minIconsToWin, int[] maxIconOnReel = null,
        params int[] iconsIds)
        :base(enginesIndexes, playLandingAfterStopPressed, iconsIds)
    {
      _maxIconOnReel = maxIconOnReel;
      _minIconsToWin = minIconsToWin;
    }

    protected override object[] GetParameters(ReelEngine reelEngine, int engineIndex, int gameSubTypeId, System.Func<List<List<int>>> viewReelsGetter, GameComponent soundsScene,
        IIconModel iconModel, bool playLandingAfterStopPressed, int[] iconsIds) =>
        new object[] { reelEngine, engineIndex, gameSubTypeId, viewReelsGetter, playLandingAfterStopPressed, _minIconsToWin, _maxIconOnReel, iconsIds };
  }
}
