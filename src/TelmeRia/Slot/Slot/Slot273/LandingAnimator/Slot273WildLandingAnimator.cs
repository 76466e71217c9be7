/*
 * Wild landing animator that plays only while a feature bet is selected and counts a single landed
 * icon as enough.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Slot.Components.LandingAnimator;

namespace TelmeRia.Slot.Slot.Slot273.LandingAnimator
{
    internal class Slot273WildLandingAnimator : ConditionalLandingAnimator
    {
        private readonly FeatureBetFeatureManager _featureManager;
        protected override int MinimumLandingIconsToWin { get; } = 1;

        public Slot273WildLandingAnimator(FeatureBetFeatureManager featureManager, ReelEngine reelEngine,
            int engineIndex, int gameSubTypeId, Func<List<List<int>>> viewReelsGetter, bool playLandingAfterStopPressed,
            params int[] iconsIds) : base(
            reelEngine, engineIndex, gameSubTypeId, viewReelsGetter, playLandingAfterStopPressed, iconsIds)
        {
            _featureManager = featureManager;
        }

        /// <summary>
        /// Both conditions must hold, and the base check runs first; if it fails, the feature bet
        /// is not consulted. With FeatureBetId 0 the landing is off whatever the base result.
        /// </summary>
        protected override bool IsLandingActive(SpinResponse current, SpinResponse previous, int engineIndex)
        {
            return base.IsLandingActive(current, previous, engineIndex) && IsFeatureBetActive();
        }

        private bool IsFeatureBetActive()
        {
            // Any nonzero id counts as active; 0 means no feature bet.
            return _featureManager.FeatureBetId != 0;
        }

        protected override void OnReelStopped(int reelIndex)
        {
            // Exceptions from the base stop handling are caught and discarded, so they never reach
            // the caller.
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
