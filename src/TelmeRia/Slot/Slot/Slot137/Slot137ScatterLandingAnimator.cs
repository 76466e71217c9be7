/*
 * Landing animator for Slot137 that uses the conditional landing behaviour of its base class and
 * supplies fixed per-reel icon maxima.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Slot.Components.LandingAnimator;

namespace TelmeRia.Slot.Slot.Slot137
{
    internal class Slot137ScatterLandingAnimator : ConditionalLandingAnimator
    {
        public Slot137ScatterLandingAnimator(ReelEngine reelEngine, int engineIndex, int gameSubTypeId, Func<List<List<int>>> viewReelsGetter, bool playLandingAfterStopPressed, params int[] iconsIds) : base(reelEngine, engineIndex, gameSubTypeId, viewReelsGetter, playLandingAfterStopPressed, iconsIds)
        {
        }

        /// <summary>
        /// Returns five fixed entries regardless of reelCount: 0 for the first and last reels and 1
        /// for the three middle reels.
        /// </summary>
        protected override int[] CreateMaxIconsOnReels(int reelCount)
        {
            return new [] {0, 1, 1, 1, 0};
        }
    }
}
