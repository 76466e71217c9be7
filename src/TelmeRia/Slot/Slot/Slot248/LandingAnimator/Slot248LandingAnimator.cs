/*
 * Supplies the conditional landing animator with a Slot248-specific landing calculator. That
 * calculator sets each reel's landing condition by testing whether IsReelFullOf holds for that
 * reel with any of the configured icon ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Slot.Components.LandingAnimator;

namespace TelmeRia.Slot.Slot.Slot248.LandingAnimator
{
    class Slot248LandingAnimator : ConditionalLandingAnimator
    {
        public Slot248LandingAnimator(ReelEngine reelEngine, int engineIndex, int gameSubTypeId, Func<List<List<int>>> viewReelsGetter, bool playLandingAfterStopPressed, params int[] iconsIds) 
            : base(reelEngine, engineIndex, gameSubTypeId, viewReelsGetter, playLandingAfterStopPressed, iconsIds)
        {
        }

        /// <summary>
        /// The base animator calls this factory, so overriding it is the only hook needed to change
        /// how landing conditions are worked out.
        /// </summary>
        protected override LandingCalculator CreateLandingCalculator(IList<int> maxLandingIconsOnReels, IList<int> iconsIds, int minIconsToWin)
        {
            return new Slot248LandingCalculator(maxLandingIconsOnReels, iconsIds, minIconsToWin);
        }
    }

    class Slot248LandingCalculator : LandingCalculator
    {
        public Slot248LandingCalculator(IList<int> iconsCountPerReel, IList<int> iconIds, int minimumIconsToWin) : base(iconsCountPerReel, iconIds, minimumIconsToWin)
        {
        }

        public override void ProcessViewReels(List<List<int>> viewReels)
        {
            for (int i = 0; i < viewReels.Count; i++)
            {
                // Reel i's condition is true as soon as one configured id satisfies IsReelFullOf.
                // Reels are indexed the same way in viewReels and _landingConditions, so viewReels
                // must not contain more reels than there are conditions.
                _landingConditions[i] = _iconIds.Any(iconId => viewReels.IsReelFullOf(i, iconId));
            }
        }
    }
}
