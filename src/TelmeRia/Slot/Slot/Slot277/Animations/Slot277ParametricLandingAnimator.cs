/*
 * A landing animator that passes every setting through to ParametricLandingAnimator unchanged and
 * only swaps in Slot277LandingCalculator. As a result, landing flags follow the rule of reel 0
 * plus the even-indexed reels. The reel engine, view reel getter, minimum count, per-reel maximums
 * and icon ids are all handled by the base class.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Slot.Components.LandingAnimator;

namespace TelmeRia.Slot.Slot.Slot277.Animations
{
    internal class Slot277ParametricLandingAnimator : ParametricLandingAnimator
    {
        public Slot277ParametricLandingAnimator(ReelEngine reelEngine,
                                                int engineIndex,
                                                int gameSubTypeId,
                                                Func<List<List<int>>> viewReelsGetter,
                                                bool playLandingAfterStopPressed,
                                                int minIconsToWin,
                                                int[] maxIconsOnReel,
                                                params int[] iconsIds)
            : base(reelEngine, engineIndex, gameSubTypeId, viewReelsGetter, playLandingAfterStopPressed, minIconsToWin, maxIconsOnReel, iconsIds)
        {
        }

        /// <summary>
        /// The base class calls this factory with its per-reel maximums and icon ids as lists, and
        /// all three arguments go straight to the calculator's base constructor.
        /// </summary>
        protected override LandingCalculator CreateLandingCalculator(IList<int> maxLandingIconsOnReels, IList<int> iconsIds, int minIconsToWin)
        {
            return new Slot277LandingCalculator(maxLandingIconsOnReels, iconsIds, minIconsToWin);
        }
    }
}
