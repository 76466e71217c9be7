/*
 * Conditional landing animator for this slot that passes every constructor argument to the base
 * unchanged and only sets MinimumLandingIconsToWin to 1, so one matching landing icon meets the
 * base class's threshold.
 */
namespace TelmeRia.Slot.Slot.Slot200
{
    using TelmeRia.Core;
    using TelmeRia.Slot.Components.LandingAnimator;
    using System.Collections.Generic;

    internal class Slot200ConditionalLandingAnimator : ConditionalLandingAnimator
    {
        public Slot200ConditionalLandingAnimator(
             ReelEngine reelEngine,
             int engineIndex,
             int gameSubTypeId,
             System.Func<List<List<int>>> viewReelsGetter,
             bool playLandingAfterStopPressed,
             params int[] iconsIds)
            : base(reelEngine, engineIndex, gameSubTypeId, viewReelsGetter, playLandingAfterStopPressed, iconsIds)
        {
        }

        protected override int MinimumLandingIconsToWin => 1;
    }
}
