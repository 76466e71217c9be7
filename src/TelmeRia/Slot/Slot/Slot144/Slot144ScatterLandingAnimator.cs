/*
 * Conditional landing animator that differs from its base only in the calculator it creates. It
 * passes its constructor arguments through unchanged and swaps in Slot144ScatterLandingCalculator.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Slot.Components.LandingAnimator;

namespace TelmeRia.Slot.Slot.Slot144
{
    class Slot144ScatterLandingAnimator : ConditionalLandingAnimator
    {
        public Slot144ScatterLandingAnimator(ReelEngine reelEngine, int engineIndex, int gameSubTypeId, 
                                      Func<List<List<int>>> viewReelsGetter, bool playLandingAfterStopPressed, 
                                      params int[] iconsIds) 
            : base(reelEngine, engineIndex, gameSubTypeId, viewReelsGetter, playLandingAfterStopPressed, iconsIds)
        {
        }

        /// <summary>
        /// Called by the base animator with the per-reel maximum landing counts, the icon ids and
        /// the win minimum.
        /// </summary>
        protected override LandingCalculator CreateLandingCalculator(IList<int> maxLandingIconsOnReels, IList<int> iconsIds,
                                                                     int minIconsToWin)
        {
            return new Slot144ScatterLandingCalculator(maxLandingIconsOnReels, iconsIds, minIconsToWin);
        }
    }
}
