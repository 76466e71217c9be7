/*
 * Win categories with explicit integer values 3, 5 and 6.
 */
using TelmeRia.Slot.Util;

namespace TelmeRia.Minigame.Minigame.MiniGame184
{
	public enum WinTypes
	{
		AdditionalPicks = 3,
		AvgBetMultiplier = 5,
		Jackpot = 6
	}
}
