using Slots.Common;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Icons;
using TelmeRia.Slot.Components;
using TelmeRia.Core;
using TelmeRia.Slot.Events.AutoSpinEvents;
using TelmeRia.Slot.Events.FooterEvents;
using TelmeRia.Slot.Events.PaytableEvents;
using TelmeRia.Slot.Events.BetEvents;

namespace TelmeRia.Slot.SlotCommon
{
	/// <summary>
	/// Opening the paytable or changing lines ends the active reel state of a reels game logic (a game
	/// on the game state machine has none). Autospin start and stop go straight to the reels game.
	/// </summary>
	public class GameLogicComponentListener : ListenerSlotComponent, IListener<PaytableIsOpened>, IListener<Start>, IListener<StopAutoSpinPressed>, IListener<LinesChanged>
	{
		protected BaseReelsGame _reelsGame;

		/// <summary>
		/// Every handler uses _reelsGame, so Load must run before any event arrives.
		/// </summary>
		public override void Load(LoadContext context)
		{
			_reelsGame = context.ReelsGame;
		}

		public virtual void Handle(PaytableIsOpened message)
		{
			if (_reelsGame.GameLogic != null)
				ReelsStates.EndActiveState(_reelsGame.GameLogic);
		}

		public virtual void Handle(Start message)
		{
			_reelsGame.StartAutoSpin(message.Count);
		}

		public virtual void Handle(StopAutoSpinPressed message)
		{
			_reelsGame.StopAutoSpin();
		}

		public virtual void Handle(LinesChanged message)
		{
			if (_reelsGame.GameLogic != null)
				ReelsStates.EndActiveState(_reelsGame.GameLogic);
		}
	}
}
