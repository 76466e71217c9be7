/*
 * Free-spins prize message that also carries a number of picks.
 */
using TelmeRia.Minigame.Minigame.MiniGame177;

namespace TelmeRia.Minigame.Minigame.MiniGame182
{
	public class Slot182BonusPrizeMessage : BonusFreeSpinsPrizeMessage
	{
		public int picksNumber;
	}
}
