/*
 * Conditional landing animator whose minimum icon count for a win and per-reel icon maximums come
 * from its constructor instead of the fixed defaults. Without a maximum array, each reel counts at
 * most one icon.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;

namespace TelmeRia.Slot.Components.LandingAnimator
{
  internal class ParametricLandingAnimator : ConditionalLandingAnimator
  {
    private readonly int[] _maxIconsOnReel;

    /// <summary>
    /// Set in the constructor and read in Initialize when the calculator is built, so the supplied
    /// value is the one used.
    /// </summary>
    protected override int MinimumLandingIconsToWin { get; }

    public ParametricLandingAnimator(
        ReelEngine reelEngine,
        int engineIndex,
        int gameSubTypeId,
        Func<List<List<int>>> viewReelsGetter,
        bool playLandingAfterStopPressed,
        int minIconsToWin,
        int[] maxIconsOnReel,
        params int[] iconsIds) :
        base(reelEngine, engineIndex, gameSubTypeId, viewReelsGetter, playLandingAfterStopPressed, iconsIds)
    {
      MinimumLandingIconsToWin = minIconsToWin;
      _maxIconsOnReel = maxIconsOnReel;
    }

    /// <summary>
    /// The array's length sets how many reels the calculator judges, so it should match the reel
    /// count.
    /// </summary>
    protected override int[] CreateMaxIconsOnReels(int reelCount) => _maxIconsOnReel ?? base.CreateMaxIconsOnReels(reelCount);
  }
}
