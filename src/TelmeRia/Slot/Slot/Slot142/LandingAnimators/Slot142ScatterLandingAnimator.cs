using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Slot.Components.LandingAnimator;

namespace TelmeRia.Slot.Slot.Slot142.LandingAnimators
{
    internal class Slot142ScatterLandingAnimator : ConditionalLandingAnimator
    {
        public Slot142ScatterLandingAnimator(ReelEngine reelEngine, int engineIndex, int gameSubTypeId,
            Func<List<List<int>>> viewReelsGetter, bool playLandingAfterStopPressed, params int[] iconsIds) :
            base(reelEngine, engineIndex, gameSubTypeId, viewReelsGetter, playLandingAfterStopPressed, iconsIds)
        {
        }

        /// <summary>
        /// Scatters land at most once on the middle three reels and never on the first or last,
        /// as Slot155's scatter animator has it; the bonus animator takes reels 0, 2 and 4.
        /// </summary>
        protected override int[] CreateMaxIconsOnReels(int reelCount)
        {
            return new[] {0, 1, 1, 1, 0};
        }
    }
}
