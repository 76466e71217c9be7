/*
 * Reel game that hands its config to BaseReelsGame and stores a re-spin cap in the inherited
 * _maxReSpinsQuantity field.
 */
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Events;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame
{
	public class ReSpinsReelsGame : BaseReelsGame
	{
		public ReSpinsReelsGame(IGameConfig gameConfig, int maxReSpinsQuantity) : base(gameConfig)
		{
			_maxReSpinsQuantity = maxReSpinsQuantity;
		}
	}
}
