/*
 * Wraps a free-spins prize message by copying its id, spin count and multiplier, and adds a
 * zero-based Index and a Progress counter.
 */
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Minigame.Minigame.MiniGame177
{
	internal class BonusPrize : BonusFreeSpinsPrizeMessage
	{
		public int Index
		{
			// Ids are treated as one-based, so id 1 gives Index 0.
			get { return id - 1; }
		}

		public int Progress;

		public BonusPrize(BonusFreeSpinsPrizeMessage prize)
		{
			id = prize.id;
			freeSpinsNumber = prize.freeSpinsNumber;
			freeSpinsMultiplier = prize.freeSpinsMultiplier;
		}

	}
}
