using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Slot.Components.LandingAnimator;

namespace TelmeRia.Slot.Slot.Slot129
{
    /// <summary>
    /// Scatter landing that plays only while enough scatters can still land to win, at most one
    /// on each reel.
    /// </summary>
    internal class Slot129ScatterLandingAnimator : ConditionalLandingAnimator
    {
        public Slot129ScatterLandingAnimator(ReelEngine reelEngine, int engineIndex, int gameSubTypeId,
            Func<List<List<int>>> viewReelsGetter, bool playLandingAfterStopPressed, params int[] iconsIds) :
            base(reelEngine, engineIndex, gameSubTypeId, viewReelsGetter, playLandingAfterStopPressed, iconsIds)
        {
        }
    }
}
