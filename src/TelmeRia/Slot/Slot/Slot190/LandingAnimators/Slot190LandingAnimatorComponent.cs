/*
 * Two landing animators for this slot. The general one keeps the base behaviour but swaps in
 * Slot190LandingCalculator, which also receives the reel engine. The scatter one reuses the
 * Slot144 scatter animator and allows landing only outside respins.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot144;

namespace TelmeRia.Slot.Slot.Slot190.LandingAnimators
{

    internal class Slot190LandingAnimator : ConditionalLandingAnimator
    {
        public Slot190LandingAnimator(ReelEngine reelEngine, int engineIndex, int gameSubTypeId, Func<List<List<int>>> viewReelsGetter, bool playLandingAfterStopPressed, params int[] iconsIds)
            : base(reelEngine, engineIndex, gameSubTypeId, viewReelsGetter, playLandingAfterStopPressed, iconsIds)
        {
        }

        protected override LandingCalculator CreateLandingCalculator(IList<int> maxLandingIconsOnReels, IList<int> iconsIds, int minIconsToWin)
        {
            // Passes the animator's reel engine along with the base arguments.
            return new Slot190LandingCalculator(maxLandingIconsOnReels, iconsIds, minIconsToWin, _reelEngine);
        }
    }

    internal class Slot190ScatterLandingAnimator : Slot144ScatterLandingAnimator
    {
        public Slot190ScatterLandingAnimator(ReelEngine reelEngine, int engineIndex, int gameSubTypeId, Func<List<List<int>>> viewReelsGetter, bool playLandingAfterStopPressed, params int[] iconsIds)
            : base(reelEngine, engineIndex, gameSubTypeId, viewReelsGetter, playLandingAfterStopPressed, iconsIds)
        {
        }

        protected override bool IsLandingActive(SpinResponse current, SpinResponse previous, int engineIndex)
        {
            // A missing previous response counts as zero respins. Example: a previous ReSpinCount
            // of 3 with a current one of 0 returns false, and so does a current count of 1. Only 0
            // and 0, or 0 with no previous response, returns true.
            var prevResponseRespinCount = previous?.ReSpinCount ?? 0;
            return current.ReSpinCount == 0 && prevResponseRespinCount == 0;
        }
    }
}
