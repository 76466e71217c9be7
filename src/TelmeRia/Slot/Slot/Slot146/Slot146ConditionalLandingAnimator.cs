/*
 * Slot146 landing animator that hands every constructor argument unchanged to
 * ConditionalLandingAnimator and overrides only the per-reel maximum icon table with a fixed
 * array.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components.LandingAnimator;

namespace TelmeRia.Slot.Slot.Slot146
{
    class Slot146ConditionalLandingAnimator : ConditionalLandingAnimator
    {
        public Slot146ConditionalLandingAnimator(ReelEngine reelEngine, int engineIndex, int gameSubTypeId, Func<List<List<int>>> viewReelsGetter, bool playLandingAfterStopPressed, params int[] iconsIds) : base(reelEngine, engineIndex, gameSubTypeId, viewReelsGetter, playLandingAfterStopPressed, iconsIds)
        {
        }

        protected override int[] CreateMaxIconsOnReels(int reelCount)
        {
            // The reelCount argument is ignored, so the table always has five entries: one for
            // reels 0, 2 and 4 and zero for reels 1 and 3.
            return new int[] {1, 0, 1, 0, 1};
        }
    }
}
