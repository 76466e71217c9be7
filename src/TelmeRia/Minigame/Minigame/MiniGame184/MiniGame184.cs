/*
 * Runs a pick-an-item bonus round with a jackpot prize, turning each server pick into a round
 * message that carries the item, its win type and a formatted coin win. Before the round starts,
 * StartRequestAsync reads the jackpot progressive's multiplier and coin pool into fields, and
 * GetJackpot later combines them with the average bet. _winningSets collects prize ids from
 * restored picks and from live picks, and GetFinishMessage uses it to split the jackpot win from
 * the rest of the total. Once the bonus state becomes NonAwaited after a pick, the remaining items
 * are revealed and the finish round is queued. The top panel stays hidden while the game runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Slot.Events.TopPanelEvents;
using TelmeRia.Slot;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Slots.Common.Machines;
using Slots.Common.Slot;
using Slots.Common.Utils;

namespace TelmeRia.Minigame.Minigame.MiniGame184
{
	public class MiniGame184 : MiniGamePluginWithIdleTimer<BonusLevelResponse<Slot184BonusPrizeMessage>>
	{
		#region ConstParameters
		/// <summary>
		/// Passed to the base class as the number of pickable items.
		/// </summary>
		private const int ItemsCount = 15;
		private const int EmptyDelay = 1;
		private const int JackpotAnimationDelay = 2000;
		private const int PrepareJackpotDelay = 1000;
		/// <summary>
		/// Id of the progressive whose state supplies the jackpot pool and multiplier in
		/// StartRequestAsync.
		/// </summary>
		private const int JackpotProgressiveId = 20;
		#endregion

		#region Constants
		private const string WinCoinsMsgKey = "winCoins";
		private const string WinTypeMsgKey = "winType";
		private const string ItemIdMsgKey = "itemId";
		private const string PicksMsgKey = "picks";
		private const string JackpotMsgKey = "jackpot";

		private const string JackpotEventOneMsgKey = "jackpotEvent1";
		private const string JackpotEventTwoMsgKey = "jackpotEvent2";

		private const string JackpotDelayMsgKey = "jackpotDelay";
		private const string PrepareDelayMsgKey = "prepareDelay";

		private const string PopupStateMsgKey = "popupState";
		private const string WinJackpotState = "win_jp";
		#endregion
		
		#region Fields
		/// <summary>
		/// Both stay 0 until StartRequestAsync gets a non-null state, and GetJackpot reads them on
		/// every call.
		/// </summary>
		private double _multiplierPrize;
		private double _coinsPrizePool;
		#endregion

		/// <summary>
		/// Prize ids won so far, in pick order, with restored picks first.
		/// </summary>
		private readonly List<int> _winningSets = new List<int>();
		
		public MiniGame184(IGameService gameService, MinigameStartParams startParams, int miniGameId, SlotsGame game)
			: base(miniGameId, gameService, startParams, ItemsCount, game)
		{
		}

		public override void Start()
		{
			base.Start();
			// Hidden on start and shown again in Stop.
			EventAggregator.SendMessageAsync(new TopPanelVisible(false));
		}

		public override void Stop()
		{
			base.Stop();
			EventAggregator.SendMessageAsync(new TopPanelVisible(true));
		}

		protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse<Slot184BonusPrizeMessage> bonusMessage)
		{
			var pick = new RoundMessage(MessageResult.RestoreItems);
			// The item list is indexed by the same position as the prize list below, so it needs
			// at least as many entries.
			var itemsId = bonusMessage.GetAdditionalValueList<int>("USER_CHOISE_IN_NEW_LEWEL");
			var prizesId = bonusMessage.GetAdditionalValueList<int>("RESTORE_ICONS");
			if (prizesId != null && itemsId != null)
			{
				for (int i = 0; i < prizesId.Count; i++)
				{
					_winningSets.Add(prizesId[i]);
					_notSelectedItems.Remove(itemsId[i]);
				}

				var type = new List<int>();
				var price = new List<string>();
				// Each prize id maps to the first prize message with that id; First throws if none
				// match.
				var prizes = prizesId.Select(id => bonusMessage.bonusPrizeMessages.First(x => x.id == id));
				foreach (Slot184BonusPrizeMessage prize in prizes)
				{
					// For example, multiplier 2.5 with averageBet 100 gives 250, which is then
					// shortened for display.
					price.Add(FormatWinValue(prize.multiplier * bonusMessage.averageBet));
					type.Add(GetWinType(prize.type));
				}

				pick.SetValue(ItemIdMsgKey, itemsId);
				pick.SetValue(WinTypeMsgKey, type);
				pick.SetValue(WinCoinsMsgKey, price);
				pick.SelectionArgs = new SelectionEventArgs(itemsId, -1);
				// Counted after the restored items are removed.
				pick.Picks = _notSelectedItems.Count;

				RestoreMessages.Add(pick);
			}

			// Built even when there is no restore data, so a resumed game always gets the jackpot
			// value and pick limit.
			var jackpot = new RoundMessage(MessageResult.PopupStateUpdated) { Picks = _notSelectedItems.Count };
			jackpot.SetValue(JackpotMsgKey, GetJackpot(bonusMessage));
			jackpot.SetValue(PicksMsgKey, bonusMessage.bonusMaxLevel);
			return new NextRoundMessage(1, jackpot) { PlayStartAnimation = false };
		}

		protected override async Task<BonusLevelResponse<Slot184BonusPrizeMessage>> StartRequestAsync(int bonusId)
		{
			var state = await GetStateAsync();
			if (state != null)
			{
				// The checkpoint with this win type holds the total-bet multiplier for the
				// jackpot.
				var jp = state.lastSpinResult.progressiveStates.FirstOrDefault(x => x.id == JackpotProgressiveId);
				var jackpot = jp.checkpoints.First(y => y.winType == "COLLECT_TOTAL_BET_MULTIPLIER_PRIZE");
				_coinsPrizePool = jp.coinsPrizePool;
				_multiplierPrize = jackpot.ValueAsDouble();
			}

			// The jackpot fields are filled before the base request runs.
			return await base.StartRequestAsync(bonusId);
		}

		protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse<Slot184BonusPrizeMessage> bonusMessage,
			int localSelection)
		{
			// The prize is found by the server's winningSet id, not by the selected item.
			var prize = bonusMessage.bonusPrizeMessages.First(x => x.id == bonusMessage.winningSet);
			var price = FormatWinValue(prize.multiplier * bonusMessage.averageBet);
			var type = GetWinType(prize.type);
			var isJackpot = type == (int)MysticScrollsWinType.JackpotWin;

			_winningSets.Add(bonusMessage.winningSet);
			_notSelectedItems.Remove(bonusMessage.userSelection);
			var pickItem = new RoundMessage(MessageResult.PickItem);
			pickItem.SetValue(ItemIdMsgKey, bonusMessage.userSelection);
			pickItem.SetValue(WinTypeMsgKey, type);
			pickItem.SetValue(WinCoinsMsgKey, price);
			pickItem.SetValue(PicksMsgKey, bonusMessage.bonusMaxLevel);
			pickItem.SetValue(JackpotEventOneMsgKey, isJackpot ? "win" : "loop");
			pickItem.SetValue(JackpotEventTwoMsgKey, isJackpot ? "appear" : "loop");
			// A jackpot pick gets prepare delay 1 and jackpot delay 2000, while any other pick
			// gets 1000 and 1.
			pickItem.SetValue(PrepareDelayMsgKey, isJackpot ? EmptyDelay : PrepareJackpotDelay);
			pickItem.SetValue(JackpotDelayMsgKey, isJackpot ? JackpotAnimationDelay : EmptyDelay);
			pickItem.SelectionArgs = GetSelectionArgs(bonusMessage.userSelection);

			// Read after the removal above, so it counts the items still left.
			pickItem.Picks = _notSelectedItems.Count;
			yield return pickItem;

			// NonAwaited marks the end of the round, so the queue is stopped and cleared before
			// the reveal and finish messages are yielded.
			if (BonusGameState == BonusState.NonAwaited)
			{
				StopMessagesQueue(true);
				ClearMessagesQuery();
				yield return GetFinalMessage(bonusMessage);
				var finishMessage = GetFinishMessage(bonusMessage);
				yield return new NextRoundMessage(MiniGameEngine.LastRoundIndex, finishMessage);
				// Because this follows the last yield, it runs only if the caller enumerates past
				// the finish message.
				SendProgressiveCompletedEvent();
			}
		}

		protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse<Slot184BonusPrizeMessage> bonusMessage)
		{
			// Set before the base call, which receives the already filled message.
			initMessage.Picks = _notSelectedItems.Count;
			initMessage.SetValue(JackpotMsgKey, GetJackpot(bonusMessage));
			initMessage.SetValue(PicksMsgKey, bonusMessage.bonusMaxLevel);
			base.InitializeStartMessage(initMessage, bonusMessage);
		}

		protected override IRoundMessage GetFinishMessage(BonusLevelResponse<Slot184BonusPrizeMessage> bonusMessage, string formula = null)
		{
			// Adds the current jackpot value once for each winning id that matches a jackpot-type
			// prize, so two jackpot picks with a jackpot of 800 give 1600.
			double jackpotWin = _winningSets.Where(id => bonusMessage.bonusPrizeMessages.Count(x => x.id == id && x.type == BonusPrizeType.MysticScrollsJackpot) > 0)
				.Sum((Func<int, double>)(x => GetJackpot(bonusMessage)));
			var message = base.GetFinishMessage(bonusMessage, formula);
			message.SetValue(PopupStateMsgKey, (jackpotWin > 0) ? WinJackpotState : "win");
			message.SetValue("totalWin", (jackpotWin > 0) ? jackpotWin : bonusMessage.totalWin);
			// For example, totalWin 5000 with jackpotWin 3000 shows 3000 as totalWin and 2000 as
			// winCoins; without a jackpot both show 5000.
			message.SetValue(WinCoinsMsgKey, (jackpotWin > 0) ? bonusMessage.totalWin - jackpotWin : bonusMessage.totalWin);
			return message;
		}

		protected override string[] IdleAnimationsIds()
		{
			return new[] { "jump" };
		}

		private string FormatWinValue(double win)
		{
			return win.ToShortenedStringEx();
		}

		private double GetJackpot(BonusLevelResponse<Slot184BonusPrizeMessage> bonusMessage)
		{
			// For example, multiplier 50, averageBet 10 and pool 300 give 800.
			return _multiplierPrize * bonusMessage.averageBet + _coinsPrizePool;
		}

		#region FunctionGetMessage
		private IMessageCore GetFinalMessage(BonusLevelResponse<Slot184BonusPrizeMessage> bonusMessage)
		{
			var finalMessage = new RoundMessage(MessageResult.AllItemsPicked);
			var type = new List<int>();
			var price = new List<string>();
			// Win lists follow the order of bonusMessage.icons, while the item ids sent are the
			// remaining unselected items.
			var prizes = bonusMessage.icons.Select(id => bonusMessage.bonusPrizeMessages.First(x => x.id == id));
			foreach (Slot184BonusPrizeMessage prize in prizes)
			{
				price.Add(FormatWinValue(prize.multiplier * bonusMessage.averageBet));
				type.Add(GetWinType(prize.type));
			}

			finalMessage.SetValue(ItemIdMsgKey, _notSelectedItems);
			finalMessage.SetValue(WinTypeMsgKey, type);
			finalMessage.SetValue(WinCoinsMsgKey, price);
			return finalMessage;
		}

		private int GetWinType(BonusPrizeType type)
		{
			switch (type)
			{
				case BonusPrizeType.FreeSpins:
					return (int)MysticScrollsWinType.FreeSpins;
				case BonusPrizeType.Prize:
					return (int)MysticScrollsWinType.CoinsWin;
				case BonusPrizeType.MysticScrollsJackpot:
					return (int)MysticScrollsWinType.JackpotWin;
				default:
					// Any other prize type throws, which ends the message enumeration.
					throw new ArgumentException();
			}
		}
		#endregion

	}

	/// <summary>
	/// id is matched against winningSet and icons, type selects the win kind, and multiplier is
	/// scaled by the average bet.
	/// </summary>
	public class Slot184BonusPrizeMessage : IBonusPrizeMessage
	{
		public int id { get; set; }
		public BonusPrizeType type { get; set; }
		public float multiplier { get; set; }
	}
}
