/*
 * Reels game that divides the win by the response's free-spins multiplier before updating the
 * balance. It also exposes the autospin count, which the multiplier component uses to skip its
 * animation.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;

namespace TelmeRia.Slot.Slot.Slot67
{
	public class Slot67ReelsGame : BaseReelsGame
	{
		public Slot67ReelsGame(IGameConfig gameConfig) :
			base(gameConfig)
		{

		}

		protected override void UpdateBalance(long winAmount, double freeSpinsAmount)
		{
			long correctAmount = winAmount;
			// A win of 300 with a multiplier of 3 is passed on as 100. A multiplier of 0 leaves
			// the win unchanged.
			if (this.currentResponse.FreeSpinsMultiplier > 0)
				correctAmount = (long)(winAmount / this.currentResponse.FreeSpinsMultiplier);
			
			base.UpdateBalance(correctAmount, freeSpinsAmount);
		}

		public int GetAutoSpinsCount()
		{
			// The count is cast to int for callers such as the multiplier component.
			return (int)this._autoSpinsCount;
		}
		
	}
}
