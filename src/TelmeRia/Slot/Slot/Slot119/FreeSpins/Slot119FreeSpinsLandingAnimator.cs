/*
 * Lets the landing animation play in free spins only while the progressive uses this engine and
 * the previous response had not yet reached the end of progress.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Common;
using TelmeRia.Slot.Components.LandingAnimator;

namespace TelmeRia.Slot.Slot.Slot119.FreeSpins
{
    internal class Slot119FreeSpinsLandingAnimator: BaseLandingAnimator
    {
        /// <summary>
        /// Private helper instance, not shared with the progressive component.
        /// </summary>
        private readonly Slot119ProgressiveStateHelper _progressiveStateHelper = new Slot119ProgressiveStateHelper();

        public Slot119FreeSpinsLandingAnimator(ReelEngine reelEngine, 
                                               int engineIndex, 
                                               int gameSubTypeId, 
                                               Func<List<List<int>>> viewReelsGetter, 
                                               bool playLandingAfterStopPressed, 
                                               params int[] iconsIds) 
            : base(reelEngine, engineIndex, gameSubTypeId, viewReelsGetter, playLandingAfterStopPressed, iconsIds)
        {
        }

        /// <summary>
        /// Both checks must pass: the current response keeps this engine in the progressive, and
        /// the previous response had not reached its end.
        /// </summary>
        protected override bool IsLandingActive(SpinResponse current, SpinResponse previous, int engineIndex)
        {
            return  _progressiveStateHelper.IsProgressiveEngineActive(current, engineIndex) &&
                !_progressiveStateHelper.IsEndOfProgressReached(previous);
        }
    }
}
