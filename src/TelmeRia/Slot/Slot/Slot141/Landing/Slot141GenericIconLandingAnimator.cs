using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Slot.Components.LandingAnimator;

namespace TelmeRia.Slot.Slot.Slot141.Landing
{
    /// <summary>
    /// Lands the scatter icons of the regular engines while enough of them can still gather to win
    /// (at most one a reel, as ConditionalLandingAnimator counts by default).
    /// </summary>
    internal class Slot141GenericIconLandingAnimator : ConditionalLandingAnimator
    {
        public Slot141GenericIconLandingAnimator(ReelEngine reelEngine, int engineIndex, int gameSubTypeId,
            Func<List<List<int>>> viewReelsGetter, bool playLandingAfterStopPressed, params int[] iconsIds) :
            base(reelEngine, engineIndex, gameSubTypeId, viewReelsGetter, playLandingAfterStopPressed, iconsIds)
        {
        }
    }
}
