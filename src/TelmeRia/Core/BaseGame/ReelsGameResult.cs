/*
 * Plain mutable record of a game id, two bonus flags and a bonus number.
 */
using TelmeRia.Core.BaseGame;
using Monosyne.Events;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame
{
	public class ReelsGameResult
	{
		public int GameId;
		public bool HasBonus;
		public bool RestoreBonus;
		public int BonusNumber;
	}
}
