/*
 * Single-engine landing component that builds its animator by reflection, passing the minimum icon
 * count and optional per-reel maximums together with the usual arguments. The animator is
 * initialized with the sounds scene and icon model before it is returned, so its calculator exists
 * before any response arrives.
 */
using System.Collections.Generic;
using TelmeRia.Core;

namespace TelmeRia.Slot.Components.LandingAnimator
{
  internal class ParametricSingleLandingAnimationComponent<TLandingAnimator> : BaseSingleLandingAnimationComponent<TLandingAnimator>
      where TLandingAnimator : BaseLandingAnimator
  {
    private readonly int[] _maxIconOnReel;
    private readonly int _minIconsToWin;

    public ParametricSingleLandingAnimationComponent(bool playLandingAfterStopPressed, int minIconsToWin, int[] maxIconOnReel = null, params int[] iconsIds)
        : base(playLandingAfterStopPressed, iconsIds)
    {
      _maxIconOnReel = maxIconOnReel;
      _minIconsToWin = minIconsToWin;
    }

    protected override BaseLandingAnimator CreateLandingAnimator(ReelEngine reelEngine, int engineIndex, int gameSubTypeId,
        System.Func<List<List<int>>> viewReelsGetter, Monosyne.Components.GameComponent soundsScene, ReelsEngine.IIconModel iconModel,
        bool playLandingAfterStopPressed,
        int[] iconsIds)
    {
      // The argument order must match a constructor of TLandingAnimator, as with
      // ParametricLandingAnimator; iconsIds goes in as one int[] element for the params parameter.
      object[] parameters = new object[] { reelEngine, engineIndex, gameSubTypeId, viewReelsGetter, playLandingAfterStopPressed, _minIconsToWin, _maxIconOnReel, iconsIds };
      // Activator picks the constructor by the argument types and throws if none matches.
      var landinAnimator = System.Activator.CreateInstance(typeof(TLandingAnimator), parameters) as TLandingAnimator;

      // Initialize sets animation lengths and sounds, and for conditional animators the
      // calculator, which ProcessResponse needs.
      landinAnimator.Initialize(soundsScene, iconModel);

      return landinAnimator;
    }
  }
}
