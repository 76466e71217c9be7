/*
 * Landing animator for bonus-cash icons. Its minimum icon count to win and its per-reel icon
 * limits come from the Slot153 configuration. Landing on every reel starts with no delay.
 */
using TelmeRia.Core;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.SlotCommon.Slot153;
using System;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot153.LandingAnimators
{
	internal class Slot153BonusCashLandingAnimator : ConditionalLandingAnimator
	{
		private Slot153Config CustomConfig { get; }
		/// <summary>
		/// The threshold is read from the config on every access.
		/// </summary>
		protected override int MinimumLandingIconsToWin { get { return CustomConfig.BonusGameCashIconsMinimumToWin; } }

		public Slot153BonusCashLandingAnimator(ReelEngine reelEngine, int engineIndex, int gameSubTypeId,
			Func<List<List<int>>> viewReelsGetter, bool playLandingAfterStopPressed, Slot153Config slotConfig, params int[] iconsIds)
			: base(reelEngine, engineIndex, gameSubTypeId, viewReelsGetter, playLandingAfterStopPressed, iconsIds)
		{
			CustomConfig = slotConfig;
		}
		protected override int[] CreateMaxIconsOnReels(int reelCount)
		{
			// reelCount is not used. The configured array is returned as it stands.
			return CustomConfig.BonusGameCashIconsOnReelsCount;
		}
        
		public override int GetDelayForReel(int engineIndex, int reelIndex)
		{
			return 0;
		}
	}
}
