/*
 * Landing animator that passes every constructor argument to ParametricLandingAnimator unchanged.
 * Its only change is the calculator it hands back, which makes the base use the reel-3 rule of
 * Slot282LandingCalculator.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Slot.Components.LandingAnimator;

namespace TelmeRia.Slot.Slot.Slot282.LandingAnimator
{
    internal class Slot282ParametricLandingAnimator : ParametricLandingAnimator
    {
        public Slot282ParametricLandingAnimator(
            ReelEngine reelEngine,
            int engineIndex,
            int gameSubTypeId,
            Func<List<List<int>>> viewReelsGetter,
            bool playLandingAfterStopPressed,
            int minIconsToWin,
            int[] maxIconsOnReel,
            params int[] iconsIds)
            : base(
                reelEngine,
                engineIndex,
                gameSubTypeId,
                viewReelsGetter,
                playLandingAfterStopPressed,
                minIconsToWin,
                maxIconsOnReel,
                iconsIds)
        {
        }

        /// <summary>
        /// The base supplies the per-reel maximums, the icon ids and the minimum win count, and all
        /// three are forwarded unchanged to the calculator.
        /// </summary>
        protected override LandingCalculator CreateLandingCalculator(IList<int> maxLandingIconsOnReels, IList<int> iconsIds, int minIconsToWin)
        {
            return new Slot282LandingCalculator(maxLandingIconsOnReels, iconsIds, minIconsToWin);
        }
    }
}
