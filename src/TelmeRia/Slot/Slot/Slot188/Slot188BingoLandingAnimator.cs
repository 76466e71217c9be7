/*
 * Sets up a conditional landing animator for the bingo game. It passes every constructor argument
 * to ConditionalLandingAnimator unchanged and only lowers the required landed-icon count.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Slot.Components.LandingAnimator;

namespace TelmeRia.Slot.Slot.Slot188
{
    internal class Slot188BingoLandingAnimator : ConditionalLandingAnimator
    {
        /// <summary>
        /// One landed icon from the configured ids is enough to meet the landing condition.
        /// </summary>
        protected override int MinimumLandingIconsToWin => 1;

        public Slot188BingoLandingAnimator(ReelEngine reelEngine, int engineIndex, int gameSubTypeId, Func<List<List<int>>> viewReelsGetter, bool playLandingAfterStopPressed, params int[] iconsIds) 
            : base(reelEngine, engineIndex, gameSubTypeId, viewReelsGetter, playLandingAfterStopPressed, iconsIds)
        {
        }
    }
}
