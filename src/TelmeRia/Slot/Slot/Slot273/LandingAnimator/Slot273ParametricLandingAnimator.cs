/*
 * Parametric landing animator for this slot that decides landings with Slot273LandingCalculator
 * and keeps errors in per-reel stop handling from propagating.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.LandingAnimator;
using XLog;

namespace TelmeRia.Slot.Slot.Slot273.LandingAnimator
{
    internal class Slot273ParametricLandingAnimator : ParametricLandingAnimator
    {
        protected static readonly Logger Log = LogManager.Default.GetLogger(nameof(Slot273ParametricLandingAnimator));

        public Slot273ParametricLandingAnimator(ReelEngine reelEngine, int engineIndex, int gameSubTypeId,
            Func<List<List<int>>> viewReelsGetter, bool playLandingAfterStopPressed, int minIconsToWin,
            int[] maxIconsOnReel,
            params int[] iconsIds) : base(reelEngine, engineIndex, gameSubTypeId, viewReelsGetter,
            playLandingAfterStopPressed, minIconsToWin, maxIconsOnReel
            , iconsIds)
        {
        }

        protected override LandingCalculator CreateLandingCalculator(IList<int> maxLandingIconsOnReels,
            IList<int> iconsIds, int minIconsToWin)
        {
            // Supplies the slot's own calculator, built from the per-reel maximums, tracked icon
            // ids and minimum count passed in here.
            return new Slot273LandingCalculator(maxLandingIconsOnReels, iconsIds, minIconsToWin);
        }

        protected override void OnReelStopped(int reelIndex)
        {
            // Any exception thrown by the base reel-stop handling is caught and discarded, so the
            // caller never sees it.
            try
            {
                base.OnReelStopped(reelIndex);
            }
            catch (Exception e)
            {
            }
        }
    }
}
