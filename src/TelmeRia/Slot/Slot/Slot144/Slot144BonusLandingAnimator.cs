/*
 * Landing animator for the bonus icons whose per-reel icon limit is fixed rather than worked out
 * from the reel count.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Sound;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Components.LandingAnimator;
using ReelsEngine.V2ToV3Migration;
using System;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot144
{
    internal class Slot144BonusLandingAnimator : ConditionalLandingAnimator
    {
        public Slot144BonusLandingAnimator(ReelEngine reelEngine, int engineIndex, int gameSubTypeId, Func<List<List<int>>> viewReelsGetter,
            bool playLandingAfterStopPressed, params int[] iconsIds) :
            base(reelEngine, engineIndex, gameSubTypeId, viewReelsGetter, playLandingAfterStopPressed, iconsIds)
        { }

        /// <summary>
        /// Ignores reelCount and always returns five limits of four, so a layout with a different
        /// reel count still gets exactly five entries.
        /// </summary>
        protected override int[] CreateMaxIconsOnReels(int reelCount)
        {
            return new int[] { 4, 4, 4, 4, 4 };
        }
    }
}
