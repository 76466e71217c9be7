/*
 * Landing animator for one engine's bonus icons that reuses the conditional base class and only
 * overrides the per-reel icon caps.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Slot.Components.LandingAnimator;

namespace TelmeRia.Slot.Slot.Slot142.LandingAnimators
{
    internal class Slot142BonusLandingAnimator : ConditionalLandingAnimator
    {
        public Slot142BonusLandingAnimator(ReelEngine reelEngine, int engineIndex, int gameSubTypeId,
            Func<List<List<int>>> viewReelsGetter, bool playLandingAfterStopPressed, params int[] iconsIds) :
            base(reelEngine, engineIndex, gameSubTypeId, viewReelsGetter, playLandingAfterStopPressed, iconsIds)
        {
        }

        protected override int[] CreateMaxIconsOnReels(int reelCount)
        {
            // The array ignores reelCount and always has five entries: one for reels 0, 2 and 4,
            // and zero for reels 1 and 3.
            return new[] {1, 0, 1, 0, 1};
        }
    }
}
