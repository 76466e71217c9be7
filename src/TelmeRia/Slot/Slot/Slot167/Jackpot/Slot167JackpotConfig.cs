/*
 * Sets the jackpot rules: twenty jackpot icons to win, at most one jackpot on the reels, and no
 * delay after stop.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot;

namespace TelmeRia.Slot.Slot.Slot167.Jackpot
{
	internal class Slot167JackpotConfig : JackpotConfig
	{
		public Slot167JackpotConfig()
		{
			base.JackpotMinimumIconsToWin = 20;
			base.MaxJackpotsOnReels = new int[1]{1};
			base.SlotAfterStopDelay = 0;
		}
	}
}
