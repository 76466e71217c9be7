/*
 * Reuses the MiniGame125 game with id 147 and a fifth base argument of 15, changing only which
 * text state names the finishing jackpot.
 */
namespace TelmeRia.Minigame
{
	using TelmeRia.Minigame.MiniGame125;
	using Slots.Common.Machines;
	using Slots.Common.Slot;
	using SlotsGame = Slots.Common.SlotsGame;

	public class MiniGame147 : MiniGame125.MiniGame125
	{
		public MiniGame147(IGameService gameService, MinigameStartParams startParams, SlotsGame game, int miniGameId = 147) : base(gameService, startParams, game, miniGameId, 15)
		{
		}

		protected override string GetFinishJackpotState(int jackpotId)
		{
			// Ids 0 to 3 map to four state names; any other id falls back to the name used for 0.
			switch(jackpotId)
			{
				case 0:
					return "mini_txt";
				case 1:
					return "minor_txt";
				case 2:
					return "major_txt";
				case 3:
					return "mega_txt";
				default:
					return "mini_txt";
			}
		}
	}
}
