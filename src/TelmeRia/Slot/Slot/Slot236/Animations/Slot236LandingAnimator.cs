/*
 * Slot236 conditional landing animator that swaps in its own calculator. A reel is marked for
 * landing when every cell shows one tracked icon id, but a mark on the last reel alone is dropped.
 */
using TelmeRia.Core;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Shared.Slot.ReelEngineTools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot236.Animations
{
    internal class Slot236LandingAnimator : ConditionalLandingAnimator
    {
        public Slot236LandingAnimator(ReelEngine reelEngine, int engineIndex, int gameSubTypeId, Func<List<List<int>>> viewReelsGetter, bool playLandingAfterStopPressed, params int[] iconsIds) : base(reelEngine, engineIndex, gameSubTypeId, viewReelsGetter, playLandingAfterStopPressed, iconsIds)
        {
        }

        protected override LandingCalculator CreateLandingCalculator(IList<int> maxLandingIconsOnReels, IList<int> iconsIds, int minIconsToWin)
        {
            return new Slot236LandingCalculator(maxLandingIconsOnReels, iconsIds, minIconsToWin);
        }
    }

    internal class Slot236LandingCalculator : LandingCalculator
    {
        public Slot236LandingCalculator(IList<int> iconsCountPerReel, IList<int> iconIds, int minimumIconsToWin) : base(iconsCountPerReel, iconIds, minimumIconsToWin)
        {
        }

        public override void ProcessViewReels(List<List<int>> viewReels)
        {
            for (var i = 0; i < viewReels.Count; i++)
            {
                // A reel is marked when IsReelFullOf holds for any single tracked id; mixing two
                // tracked ids on one reel does not count.
                _landingConditions[i] = _iconIds.Any(iconId => viewReels.IsReelFullOf(i, iconId));
            }

            // This is the index of the last reel, not a count.
            var reelsCount = viewReels.Count - 1;
            // Only the last reel is marked exactly when the first true is at that index. With 5
            // reels, [F,F,F,F,T] gives IndexOf 4 and is cleared, while [T,F,F,F,T] gives 0 and is
            // kept.
            if (Array.IndexOf(_landingConditions, true) == reelsCount)
            {
                _landingConditions[reelsCount] = false;
            }
        }
    }
}
