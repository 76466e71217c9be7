/*
 * Limits reel landing effects by how many leading reels show the jackpot icon, rebuilding a
 * per-reel flag array from the view reels that the base animator then reads reel by reel.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Slot.Components.LandingAnimator;

namespace TelmeRia.Slot.Slot.Slot119.Jackpot
{
    /// <summary>
    /// Allows landing effects on reel 0 always, on reel 1 only if reel 0 shows the jackpot icon 29,
    /// and on the remaining reels only if reels 0 and 1 both show it.
    /// </summary>
    internal class Slot119JackpotLandingAnimator : BaseLandingAnimator {
        /// <summary>
        /// One flag per reel, sized from the reel config in the constructor.
        /// </summary>
        private readonly bool[] _landingConditions;
        
        public Slot119JackpotLandingAnimator(ReelEngine reelEngine, int engineIndex, int gameSubTypeId, Func<List<List<int>>> viewReelsGetter, bool playLandingAfterStopPressed, params int[] iconsIds) : base(reelEngine, engineIndex, gameSubTypeId, viewReelsGetter, playLandingAfterStopPressed, iconsIds) {
            _landingConditions = new bool[reelEngine.ReelConfig.ReelCount];
        }

        protected override void CalculateLandingConditions(List<List<int>> viewReels)
        {
            // Flags are cleared first so that values from the previous spin cannot carry over.
            for (int i = 0; i < _landingConditions.Length; i++)
                _landingConditions[i] = false;

            _landingConditions[0] = true;

            // IndexOf returns -1 when the icon is absent from the reel, which stops the chain
            // there.
            if (viewReels[0].IndexOf(Slot119Helper.JackpotIconId) < 0)
                return;

            _landingConditions[1] = true;

            if (viewReels[1].IndexOf(Slot119Helper.JackpotIconId) < 0)
                return;

            for (int i = 2; i < _landingConditions.Length; i++)
                _landingConditions[i] = true;
        }

        protected override bool IsLandingAllowedForReel(int reelIndex)
        {
            return _landingConditions[reelIndex];
        }
    }    
}
