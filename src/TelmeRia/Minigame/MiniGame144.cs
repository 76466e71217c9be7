/*
 * Runs a 20-item pick bonus by turning server responses into round messages for the minigame
 * engine. Each pick yields an initialize message and a result message. Once the bonus completes,
 * the items not yet picked are revealed, followed by a finish message and a last-round summary.
 * Picked indices are kept in _userSelection so repeat taps are ignored and reveals skip them,
 * while _picks drives the singular or plural picks text. On restore, CreateRestoreMessages replays
 * the start animation and every saved pick, and the rapid-fire event is sent once with the saved
 * multiplier.
 */
namespace TelmeRia.Minigame
{
	using Slots.Common;
	using System;
	using Slots.Common.API.Model.Machine;
	using Slots.Common.Machines;
	using Monosyne;
	using Monosyne.Actions;
	using Monosyne.Actions.Easing;
	using MinigameEngine.Infrastructure.Executor.CustomAction;
	using Monosyne.Actions.Interval;
	using Monosyne.Components;
	using Monosyne.Ext;
	using TelmeRia.Shared;
	using static TelmeRia.Slot.SlotCommon.Slot144.SlotEvents;
	using ReelsEngine.V2ToV3Migration.SceneV2.NodesReadOnly;
	using ReelsEngine.V2ToV3Migration;
	using ContentSystem.Scenes;
	using Monosyne.Scene.V3;
	using MinigameEngine.Core.Messaging;
	using MinigameEngine.Infrastructure.Messaging;
	using BaseMessage = MinigameEngine.Core.Messaging.BaseMessage;
	using System.Collections.Generic;
	using TelmeRia.Minigame.MiniGamePluginV3;
	using TelmeRia.Minigame.MiniGame125;

	public class MiniGame144 : InGameMiniGamePlugin<BonusLevelResponse>
	{
		private const string SetWinActionKey = "SetWinAction";
		private const string IconHideActionKey = "IconHideAction";
		private const string FlyCoinsParticleActionKey = "FlyCoinsParticle";
		private const string JackpotIncreaseActionKey = "JackpotIncrease";
		private const string SetPicksTextActionKey = "SetPicksText";
		private const string OnePickTextStateId = "pick";
		private const string MoreThanOnePickTextStateId = "default";
		/// <summary>
		/// Added to the multiplier to give the jackpot item count, e.g. multiplier 2 gives 7.
		/// </summary>
		private const int StartJackpotsId = 5;
		/// <summary>
		/// Pick slots on the board; CreateFinishMessage reveals items only when the response has
		/// exactly this many icons.
		/// </summary>
		private const int PicksCount = 20;
		private const int IconHideDudation = 150;
		private const int FlyCoinsParticleDuration = 500;

		private readonly SceneVersion _sceneVersion;
		private GameComponent _coinsParticle;
		private GameComponent _picksCountContainer;
		private GameComponent _flyCoinsTarget;
		private GameComponent _winCoinsText;
		/// <summary>
		/// Picks left: decremented per selection in GetRoundMessage and reset from bonusMaxLevel by
		/// each response.
		/// </summary>
		private int _picks;
		private double _startAmount;
		private bool _isStartAnimRun;
		/// <summary>
		/// Indices already chosen, filled from restore data and from each answered selection.
		/// </summary>
		private readonly List<int> _userSelection = new List<int>();
		private readonly Vector2D _defaultParticleObjectPosition = new Vector2D(-2000, -2000);

		/// <summary>
		/// Mirrors the current picks-text state so the state machine is posted only on a change;
		/// starting true means a first plural request posts nothing.
		/// </summary>
		private bool _isMoreThanOnePick = true;
		/// <summary>
		/// True when the bonus is restored; cleared once the restore rapid-fire event has been
		/// sent.
		/// </summary>
		private bool _isNeedSendRestoreRapidFire;

		public MiniGame144(Slots.Common.Slot.IGameService gameService, MinigameStartParams startParams, int subGameId, SlotsGame game) : base(subGameId, gameService, startParams, game)
		{
			_isNeedSendRestoreRapidFire = startParams.IsRestored;
			_sceneVersion = startParams.SceneVersion;
		}

		protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
		{
			// Sent before the base call so the restored multiplier is announced as soon as start
			// data arrives.
			if (_isNeedSendRestoreRapidFire)
			{
				SendRestoreRapidFire(bonusMessage.multiplayer);
			}
			base.InitializeStartMessage(initMessage, bonusMessage);
			initMessage.SetValue("Multiplier", bonusMessage.multiplayer);
			initMessage.SetValue("UserPicks", bonusMessage.bonusMaxLevel);
			initMessage.Picks = PicksCount;
			// _picks and _startAmount feed the start animation built in GetStartAnimMessage.
			_picks = bonusMessage.bonusMaxLevel;
			_startAmount = bonusMessage.amount;
		}

		private AbstractIntervalAction SetPicksTextAction(bool moreThanOnePick)
		{
			return new FuncIntervalAction(() =>
			{
				if (_isMoreThanOnePick != moreThanOnePick)
				{
					_isMoreThanOnePick = moreThanOnePick;
					_picksCountContainer.PostStateMachineEvent(_isMoreThanOnePick ? MoreThanOnePickTextStateId : OnePickTextStateId);
				}
			});
		}

		private void SendRestoreRapidFire(int itemsCount)
		{
			// The guard makes the event go out at most once per instance.
			if (!_isNeedSendRestoreRapidFire)
			{
				return;
			}
			EventAggregator.SendMessage(new BonusRapidFireTriggeredEvent(itemsCount));
			_isNeedSendRestoreRapidFire = false;
		}

		private AbstractIntervalAction SetWinAction(double amount)
		{
			return new FuncIntervalAction(() =>
			{
				_winCoinsText.GetFormattedTextLine().Text = ((long)amount).ToCommaSeparatedString();
			});
		}

		private AbstractIntervalAction HideIconsAction()
		{
			return new FuncIntervalAction(() =>
			{
				EventAggregator.SendMessage(new CollapseIconsEvent(IconHideDudation));
			});
		}

		private AbstractIntervalAction FlyCoinsParticleAction(int localSelection)
		{
			// The item node is found from the selected index, e.g. 4 gives item_4; the particle
			// then travels linearly from it to the win holder in 500 ms.
			var itemObj = MiniGameEngine.CurrentRound.Scene.FindById($"item_{localSelection}");
			var action = new MoveFromToObject(_coinsParticle, itemObj, _flyCoinsTarget)
			{
				TimeFunction = t => t,
				InterpolateFunction = (a, b, t) => a + (b - a) * t,
				DurationInMilliseconds = FlyCoinsParticleDuration
			};
			return action;
		}

		public override void Initialize()
		{
			SetBonusPosition();
		}

		private void SetBonusPosition()
		{
			// The container two levels above bonus_round is placed at the slot's bonus_holder
			// world position and takes the slot root's scale, so both scenes line up.
			var slotNode = SlotScene.FindById("bonus_holder");
			var rootTransform = SlotScene.FindById("SlotRootObject");
			var bonusDesignContainer = Scene.FindById("bonus_round");
			// On iPad the scene scale is reset to one and the scene is shifted 70 units left
			// before positioning.
			if(Utils.IsIPad)
			{
				Scene.GetTransformModel().Scale = Vector2D.One;
				Scene.GetTransformModel().Position -= new Vector2D(70.0f, 0);
			}
			bonusDesignContainer = bonusDesignContainer.Parent.Parent;
			bonusDesignContainer.GetTransformModel().Position = slotNode.GetTransformModel().WorldTransform.Position;
			bonusDesignContainer.GetTransformModel().Scale = rootTransform.GetTransformModel().Scale;

			// These nodes are used by the animation actions, so Initialize must run before any of
			// them execute.
			_coinsParticle = bonusDesignContainer.FindById("part_coins");
			_picksCountContainer = bonusDesignContainer.FindById("picks_left");
			_flyCoinsTarget = SlotScene.FindById<ControlNode>("win_holder");
			_winCoinsText = SlotScene.FindById<BitmapTextNode>("win_text");
		}

		protected override void OnRoundReady(object sender, RoundReadyEventArgs e)
		{
			base.OnRoundReady(sender, e);
			// The start animation runs only for round index 1 and only once; a restore has already
			// queued it and set the flag.
			if (e.RoundIndex != 1 || _isStartAnimRun)
			{
				return;
			}
			MiniGameEngine.ProceedMessage(GetStartAnimMessage());
		}

		private IRoundMessage GetStartAnimMessage()
		{
			// The flag is set here so the restore path and OnRoundReady never queue the animation
			// twice.
			_isStartAnimRun = true;
			var animMsg = new RoundMessage(MessageResult.Executable)
			{
				Result = MessageResult.MessageAction,
			};
			animMsg.DynamicActions.Add(SetWinActionKey, SetWinAction(_startAmount));
			animMsg.DynamicActions.Add(IconHideActionKey, HideIconsAction());
			// For example, _picks 1 selects the singular text and 3 selects the plural text.
			animMsg.DynamicActions.Add(SetPicksTextActionKey, SetPicksTextAction(_picks > 1));
			return animMsg;
		}

		protected override void OnUserSelection(object sender, SelectionEventArgs e)
		{
			// A repeat tap on an already picked index is ignored and not passed to the base
			// handler.
			if(_userSelection.Exists(index => index == e.Index))
			{
				return;
			}
			base.OnUserSelection(sender, e);
		}

		public override void Stop()
		{
			// Sends the collapse event with a false second argument, unlike the hide sent by the
			// start animation.
			EventAggregator.SendMessage(new CollapseIconsEvent(IconHideDudation, false));
			base.Stop();
		}

		protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
		{
			// The init message gets the start values and is returned as round 1 with an Info
			// result, while RestoreMessages replays the start, the start animation and each saved
			// pick.
			var initMessage = new RoundMessage(MessageResult.Executable);
			InitializeStartMessage(initMessage, bonusMessage);
			initMessage.Result = MessageResult.Info;
			var userSelection = bonusMessage.GetAdditionalValueList<int>("USER_CHOISE_IN_NEW_LEWEL");
			var restoreIcons = bonusMessage.GetAdditionalValueList<int>("RESTORE_ICONS");
			RestoreMessages.Add(new RoundMessage(MessageResult.Executable) {Result = MessageResult.StartMessage});
			RestoreMessages.Add(GetStartAnimMessage());
			if(userSelection != null)
			{
				for(int i = 0; i < userSelection.Count; i++)
				{
					var message = new RoundMessage(MessageResult.Executable);
					message.SelectionArgs = GetSelectionArgs(userSelection[i]);
					message.Result = MessageResult.Selection;
					message.SelectedValue = userSelection[i];
					_userSelection.Add(userSelection[i]);
					// restoreIcons is read at the same index, so it must hold at least as many
					// entries as userSelection; -2 gives a picks item with value 2, 0 a multiplier
					// with no value, anything else a coin value.
					switch(restoreIcons[i])
					{
						case -2:
							message.SetValue("ItemValue", -restoreIcons[i]);
							message.SetValue("ElementName", "picks");
							break;
						case 0:
							message.SetValue("ItemValue", string.Empty);
							message.SetValue("ElementName", "multiplier");
							break;
						default:
							message.SetValue("ItemValue", restoreIcons[i]);
							message.SetValue("ElementName", "coins");
							break;
					}
					RestoreMessages.Add(message);
				}
			}
			return new NextRoundMessage(1, initMessage);
		}

		protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
		{
			// Because this is an iterator, the selection is recorded only once enumeration begins.
			if(!_userSelection.Exists(index => index == localSelection))
			{
				_userSelection.Add(localSelection);
			}
			var initRoundMsg = new RoundMessage(MessageResult.Executable);
			InitRoundMessage(initRoundMsg, response);

			yield return initRoundMsg;
			yield return GetRoundMessage(response, localSelection);
			// This runs only after the consumer takes the round message, so GetRoundMessage
			// decrements the old count first.
			_picks = response.bonusMaxLevel;
			if(BonusGameState == BonusState.Complete)
			{
				for(int i = 0; i < response.icons.Count; i++)
				{
					if(!_userSelection.Exists(index => index == i))
					{
						var roundMsg = new RoundMessage(MessageResult.Executable);
						CreateFinishMessage(roundMsg, response, i);
						yield return roundMsg;
					}
				}
				var finishRoundMsg = new RoundMessage(MessageResult.Executable);
				finishRoundMsg.Result = MessageResult.Finish;
				yield return finishRoundMsg;
				yield return GetLastRoundMessage(response);
			}
		}

		private void InitRoundMessage(RoundMessage message, BonusLevelResponse response)
		{
			message.SelectedValue = response.userSelection;
			// levelAmount picks the kind: -2 means picks, 0 means rapid fire and any other value
			// means coins, each with a matching particle name.
			switch((int)response.levelAmount)
			{
				case -2:
					message.SetValue("ElementName", "picks");
					message.SetValue("PartName", "part_picks");
					break;
				case 0:
					message.SetValue("ElementName", "rapid_fire");
					message.SetValue("PartName", "part_multi");
					break;
				default:
					message.SetValue("ElementName", "coins");
					message.SetValue("PartName", "part_coins");
					break;
			}
			message.Result = MessageResult.Initialize;
		}

		private IMessageCore GetRoundMessage(BonusLevelResponse response, int localSelection)
		{
			var roundMsg = new RoundMessage(MessageResult.Executable);
			// Pre-decrement: with 3 picks left the message shows 2.
			roundMsg.SetValue("UserPicks", --_picks);
			// At completion the amount is divided by the multiplier, e.g. 3000 with multiplier 3
			// gives 1000; before that the amount is used as is.
			roundMsg.TotalWin = (long)(BonusGameState == BonusState.Complete ? (int)(response.amount / response.multiplayer) : (int)response.amount);
			roundMsg.SelectedValue = response.userSelection;
			roundMsg.SetValue("DefaultPosition", _defaultParticleObjectPosition);
			switch((int)response.levelAmount)
			{
				case 0:
					roundMsg.SetValue("Multiplier", response.multiplayer);
					roundMsg.SetValue("jackpotItemsCount", StartJackpotsId + response.multiplayer);
					roundMsg.Result = MessageResult.JackpotIncrease;
					roundMsg.DynamicActions.Add(JackpotIncreaseActionKey, new FuncIntervalAction(() =>
					{
						EventAggregator.SendMessage(new BonusRapidFireTriggeredEvent(-1));
					}));
					break;
				case -2:
					roundMsg.SetValue("UserPicksNew", response.bonusMaxLevel);
					roundMsg.Result = MessageResult.PicksComplete;
					// A picks item replaces the count with the server's new total.
					_picks = response.bonusMaxLevel;
					break;
				default:
					roundMsg.DynamicActions.Add(FlyCoinsParticleActionKey, FlyCoinsParticleAction(localSelection));
					// During play the running amount is shown; at completion it shows the coin win
					// divided by total bet, the same term used in the formula.
					roundMsg.DynamicActions.Add(SetWinActionKey, SetWinAction(BonusGameState != BonusState.Complete ? response.amount : response.bonusWinSum / response.totalbet));
					roundMsg.SetValue("ItemValue", response.levelAmount);
					roundMsg.Result = MessageResult.ItemComplete;
					break;
			}
			// Uses the server's remaining picks rather than _picks.
			roundMsg.DynamicActions.Add(SetPicksTextActionKey, SetPicksTextAction(response.bonusMaxLevel > 1));
			return roundMsg;
		}

		private void CreateFinishMessage(RoundMessage finishAnimMsg, BonusLevelResponse response, int itemId)
		{
			// With any other icon count the message is yielded unchanged.
			if(response.icons.Count != PicksCount)
			{
				return;
			}
			var item = response.icons[itemId];
			// A negative icon shows 2 with up_2_dim, zero shows no value with up_1_dim, and a
			// positive icon shows its value with up_3_dim.
			if(item < 0)
			{
				finishAnimMsg.SetValue("ItemValue", 2);
				finishAnimMsg.SetValue("DimStateName", "up_2_dim");
			}
			else if(item == 0)
			{
				finishAnimMsg.SetValue("ItemValue", string.Empty);
				finishAnimMsg.SetValue("DimStateName", "up_1_dim");
			}
			else
			{
				finishAnimMsg.SetValue("ItemValue", item);
				finishAnimMsg.SetValue("DimStateName", "up_3_dim");
			}
			finishAnimMsg.SelectedValue = itemId;
			finishAnimMsg.Result = MessageResult.ItemFinish;
		}

		private IMessageCore GetLastRoundMessage(BonusLevelResponse response)
		{
			var endGameMessage = GetFinishMessage(response, GetFormula(response));
			// The jackpot part is total win minus coin win; WinTypeId is 1 when coins were won and
			// 2 otherwise.
			endGameMessage.SetValue("JackpotPrize", response.totalWin - response.bonusWinSum);
			endGameMessage.SetValue("CoinsPrize", response.bonusWinSum);
			endGameMessage.SetValue("JackpotItemsCount", StartJackpotsId + response.multiplayer);
			endGameMessage.SetValue("WinTypeId", response.bonusWinSum > 0 ? 1 : 2);
			return new NextRoundMessage(MiniGameEngine.LastRoundIndex, endGameMessage);
		}

		private string GetFormula(BonusLevelResponse response)
		{
			// For example, totalWin 5000, bonusWinSum 2000 and totalbet 100 give the parts 3000,
			// 20, 100 and 5000.
			return string.Format("{0} + {1} x {2} = {3}", (response.totalWin - response.bonusWinSum).StringSeparatedByCommaFromNumber(), (response.bonusWinSum / response.totalbet).StringSeparatedByCommaFromNumber(),
				((double)response.totalbet).StringSeparatedByCommaFromNumber(), response.totalWin.StringSeparatedByCommaFromNumber());
		}
	}
}
