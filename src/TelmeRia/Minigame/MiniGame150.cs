/*
 * Runs a pick-one-of-two bonus in which a marker climbs a ladder of jackpot levels and the bonus
 * finishes once the bonus state reports failure. ConvertResponseToMessage turns each server
 * response into queued round messages: a choice message carrying button states and a sound action,
 * one add-level message per level moved, a win marker, and, on failure, a lose message followed by
 * a finish message. Add-level messages carry actions that move two shared sparkle components onto
 * the reached jackpot item and dim the previous item. Initialize must cache those sparkles before
 * any of these actions run. A restore replays the start message plus one add-level message per
 * saved level.
 */
using TelmeRia.Core.Slot.Stats;
using TelmeRia.Minigame;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Common.Events;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.SlotCommon.Slot150.Events;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Features.Round.Interfaces;
using MinigameEngine.Infrastructure.Core.State;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using System;
using System.Collections.Generic;

namespace TelmeRia.Minigame
{
	public class MiniGame150 : MiniGamePluginV3.MiniGamePluginV3
	{
		private const string WinTypeKey = "WinType";

		private const string UpTemplateStateId = "up{0}";

		private const string UpAndCollectTemplateStateId = "up{0}collect";

		private const string WinButtonStateKey = "WinButtonState";

		private const string LoseButtonStateKey = "LoseButtonState";

		private const string ActualLevelIndexKey = "ActualLevelIndex";

		private const string AnimVideoActionKey = "AnimVideoAction";

		private const string SparclesShowActionKey = "SparclesShowAction";

		private const string StartGameActionKey = "StartGameAction";

		private const string SountActionKey = "SoundAction";

		private const string SmallSparclesId = "sparkles_14";

		private const string SmallSparclesHolderId = "sparkles_14_holder";

		private const string BigSparclesId = "sparkles_59";

		private const string BigSparclesHolderId = "sparkles_59_holder";

		private const string JackpotItemTemplateId = "jackpot_{0}";

		private const string TopJackpotItemTemplateId = "jackpot_{0}_top";

		/// <summary>
		/// Levels at this index or higher use the LastInRound result and the big sparkles rather
		/// than the small ones.
		/// </summary>
		private const int MinTopJackpotIndex = 4;

		/// <summary>
		/// Number of trailing prize entries shown on the top jackpot items.
		/// </summary>
		private const int TopJackpotItemsCount = 5;

		/// <summary>
		/// Length of the empty interval between the up animation and switching on the collect item.
		/// </summary>
		private const int CollectSountDelay = 300;

		private GameComponent _smallSparcles;

		private GameComponent _bigSparcles;

		/// <summary>
		/// Set by GetStartMessage, on both the live path and the restore path, so the start message
		/// is built and queued at most once.
		/// </summary>
		private bool _bonusStarted;

		private AbstractNode SlotNode => Shared.Utils.FindSlotScreen((AbstractNode)base.Scene);

		public MiniGame150(IGameService gameService, MinigameStartParams startParams, SlotsGame game, int miniGameId = 150)
			: base(miniGameId, gameService, startParams, game)
		{
		}

		public override void CreateLoadingScreen()
		{
		}

		public override void Start()
		{
			base.Start();
			// Clears the shown win to zero and marks a popup as open; Stop sends the matching
			// close before base teardown.
			base.EventAggregator.SendMessage(new SlotEvents.Win(0L, 0d));
			base.EventAggregator.SendMessage<SlotEvents.PopupIsOpened>();
		}

		public override void Stop()
		{
			base.EventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
			base.Stop();
		}

		public override void Initialize()
		{
			SetBonusPosition();
		}

		private void SetBonusPosition()
		{
			// Moves the container three levels above stars_anim to the world position of slot_0
			// and copies the SlotRootObject scale, so the bonus lines up with the reels.
			AbstractNode abstractNode = this.SlotNode.FindById("slot_0");
			GameComponent parent = ((GameComponent)((AbstractNode)base.Scene).FindById("stars_anim")).GetParent().GetParent()
				.GetParent();
			parent.GetTransformModel().Position = new Vector2D(((GameComponent)abstractNode).GetTransformModel().WorldTransform.Position.X, ((GameComponent)abstractNode).GetTransformModel().WorldTransform.Position.Y);
			Vector2D scale = ((GameComponent)this.SlotNode.FindById("SlotRootObject")).GetTransformModel().Scale;
			parent.GetTransformModel().Scale = new Vector2D(scale.X, scale.Y);
			// Caches both sparkles for later actions; zeroing their positions makes them sit at a
			// holder's origin after reparenting.
			_smallSparcles = parent.FindById(SmallSparclesId);
			_smallSparcles.GetTransformModel().Position = Vector2D.Zero;
			_bigSparcles = parent.FindById(BigSparclesId);
			_bigSparcles.GetTransformModel().Position = Vector2D.Zero;
		}

		protected override void OnRoundReady(object sender, RoundReadyEventArgs e)
		{
			base.OnRoundReady(sender, e);
			// Only round index 1 triggers the start message, and only if no start message has been
			// built yet.
			if (!_bonusStarted && e.RoundIndex == 1)
			{
				SendStartGameMessage();
			}
		}

		private void SendStartGameMessage()
		{
			if (!_bonusStarted)
			{
				base.MiniGameEngine.ProceedMessage(GetStartMessage(), false);
			}
		}

		private IRoundMessage GetStartMessage()
		{
			// The flag is set here rather than in the callers, so a restore also blocks a second
			// start message.
			_bonusStarted = true;
			RoundMessage startMessage = new RoundMessage(MessageResult.Showstart)
			{
				Result = MessageResult.Horizontal
			};
			AbstractAction startGameAction = new FuncIntervalAction(delegate
			{
				base.EventAggregator.SendMessage(new BonusStartedEvent());
			}, true);
			startMessage.DynamicActions.Add(StartGameActionKey, startGameAction);
			return startMessage;
		}

		protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
		{
			base.InitializeStartMessage(initMessage, bonusMessage);
			List<object> levelPrizes = new List<object>();
			List<double> prizePool = bonusMessage.GetAdditionalValueList<double>("PROGRESSIVE_PRIZE_POOL");
			int jackpot = bonusMessage.jackpot;
			// Index 0 is skipped, so the list holds icons.Count - 1 prizes. Levels at or above
			// jackpot also add a pool entry: with jackpot 3 and six icons, i=3 takes pool[0] and
			// i=5 takes pool[2]. The prize is icons[i] * totalbet plus the pool value truncated to
			// long.
			for (int i = 1; i < bonusMessage.icons.Count; i++)
			{
				double poolPrize = 0.0;
				if (i >= jackpot)
				{
					poolPrize = prizePool[i - jackpot];
				}
				long levelPrize = bonusMessage.icons[i] * bonusMessage.totalbet + (long)poolPrize;
				levelPrizes.Add(levelPrize.ToCommaSeparatedString());
			}
			initMessage.AllValues = levelPrizes;
			// The last five prizes feed the top items; GetRange throws if there are fewer than
			// five prizes, that is, fewer than six icons.
			initMessage.OtherValues = levelPrizes.GetRange(levelPrizes.Count - TopJackpotItemsCount, TopJackpotItemsCount);
		}

		protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
		{
			RoundMessage roundMessage = new RoundMessage(MessageResult.Showstart);
			InitializeStartMessage(roundMessage, bonusMessage);
			RestoreMessages.Add(GetStartMessage());
			RestoreMessages.Add(new RoundMessage(MessageResult.Showstart)
			{
				Result = MessageResult.LastRound
			});
			// Replays levels 0 through bonusLevel - 1 so the sparkles and dimmed items end up
			// where the saved session left them.
			int bonusLevel = (int)bonusMessage.bonusLevel;
			for (int i = 0; i < bonusLevel; i++)
			{
				RestoreMessages.Add(GetAddRoundMessage(i));
			}
			return new NextRoundMessage(1, roundMessage)
			{
				PlayStartAnimation = true
			};
		}

		protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
		{
			yield return GetCustomRoundMessage(response);
			int bonusLevel;
			int expectedLevel = (bonusLevel = (int)response.bonusLevel);
			int levelAmount = (int)response.levelAmount;
			if (levelAmount != 0)
			{
				// The magnitude sets how many levels were crossed. With bonusLevel 5 and
				// levelAmount -2, add messages are queued for levels 3 and 4, then the win marker.
				int firstMovedLevel = expectedLevel - Math.Abs(levelAmount);
				for (int i = firstMovedLevel; i < expectedLevel; i++)
				{
					yield return GetAddRoundMessage(i);
				}
				yield return GetWinRoundMessage();
			}
			// On failure the pending queue is stopped and cleared before the lose and finish
			// messages, so they are not left behind older queued rounds.
			if (base.BonusGameState == BonusState.Failed)
			{
				StopMessagesQueue(true);
				ClearMessagesQuery();
				// expectedLevel - 1 is the index of the last level reached, where the final
				// sparkles are shown.
				yield return GetFinalRoundMessage(response, expectedLevel - 1);
				IRoundMessage roundMessage = GetFinishMessage(response, BonusHelper.GetFinishFormula(response.totalWin, response.totalbet * base.InitialLines));
				// Reached level 5 or higher is labelled win; anything lower is lose.
				roundMessage.SetValue(WinTypeKey, IsTopJackpotWin(bonusLevel) ? "win" : "lose");
				yield return new NextRoundMessage(base.MiniGameEngine.LastRoundIndex, roundMessage);
			}
		}

		private RoundMessage GetCustomRoundMessage(BonusLevelResponse response)
		{
			RoundMessage roundMessage = new RoundMessage(MessageResult.TypeChoice);
			roundMessage.SetValue(WinButtonStateKey, GetButtonStateId(response, isSelectedButton: true));
			roundMessage.SetValue(LoseButtonStateKey, GetButtonStateId(response, isSelectedButton: false));
			roundMessage.SetValue("SelectedId", response.userSelection);
			// OtherId is the opposite of the selection, which holds only when userSelection is 0
			// or 1.
			roundMessage.SetValue("OtherId", (response.userSelection == 0) ? 1 : 0);
			roundMessage.DynamicActions.Add(SountActionKey, GetSoundAction(response));
			return roundMessage;
		}

		private AbstractAction GetSoundAction(BonusLevelResponse response)
		{
			int levelAmount = (int)response.levelAmount;
			// A positive amount only plays the up animation. Zero or a negative amount plays the
			// up animation for the magnitude (nothing for zero), waits, then posts on to the
			// collect item.
			if (levelAmount > 0)
			{
				return GetWinSountAction(levelAmount);
			}
			return new SequenceInterval((AbstractIntervalAction)GetWinSountAction(-levelAmount), new EmptyIntervalAction(CollectSountDelay), new FuncIntervalAction(delegate
			{
				base.MiniGameEngine.CurrentRound.Scene.FindById("collect").PostStateMachineEvent("on");
			}, true));
		}

		private AbstractAction GetWinSountAction(int id)
		{
			// Zero needs no animation, so a zero-length empty interval keeps the sequence shape
			// intact.
			if (id == 0)
			{
				return new EmptyIntervalAction(0f);
			}
			return new FuncIntervalAction(delegate
			{
				GameComponent gameComponent = base.MiniGameEngine.CurrentRound.Scene.FindById($"up{id}");
				// Posting off before on restarts the animation even if the item is already showing
				// it.
				gameComponent.PostStateMachineEvent("off");
				gameComponent.PostStateMachineEvent("on");
			}, true);
		}

		private IRoundMessage GetAddRoundMessage(int currentLevel)
		{
			RoundMessage roundMessage = new RoundMessage(MessageResult.Showstart)
			{
				Result = ((currentLevel >= MinTopJackpotIndex) ? MessageResult.LastInRound : MessageResult.FoundJackpot)
			};
			roundMessage.SetValue(ActualLevelIndexKey, currentLevel);
			roundMessage.DynamicActions.Add(AnimVideoActionKey, GetSparclesMoveAction(currentLevel));
			return roundMessage;
		}

		private IRoundMessage GetLoseRoundMessage(BonusLevelResponse response, int currentLevel)
		{
			IRoundMessage roundMessage = GetRoundMessage((int)response.totalWin, 0, 0, response.userSelection);
			roundMessage.Result = MessageResult.EndGame;
			roundMessage.DynamicActions.Add(SparclesShowActionKey, GetSparclesShowAction(currentLevel));
			return roundMessage;
		}

		private IRoundMessage GetWinRoundMessage()
		{
			return new RoundMessage(MessageResult.LooseJackpot);
		}

		private AbstractAction GetSparclesMoveAction(int currentLevel)
		{
			return new FuncIntervalAction(delegate
			{
				_smallSparcles.PostStateMachineEvent("default");
				_bigSparcles.PostStateMachineEvent("default");
				GameComponent scene = base.MiniGameEngine.CurrentRound.Scene;
				// The plain jackpot item is expected to exist for every level, while the top item
				// uses a null-conditional because only some levels have one.
				GameComponent smallSparclesHolder = scene.FindById($"jackpot_{currentLevel}").FindById(SmallSparclesHolderId);
				if (smallSparclesHolder != null)
				{
					// Removing by reparent, then adding, moves the same cached sparkle instance
					// instead of creating a new one.
					_smallSparcles.GetParent().RemoveChild(_smallSparcles, ComponentRemoveMode.ByReparent);
					smallSparclesHolder.AddChild(_smallSparcles);
					_smallSparcles.PostStateMachineEvent("anim");
				}
				GameComponent bigSparclesHolder = scene.FindById($"jackpot_{currentLevel}_top")?.FindById(BigSparclesHolderId);
				if (bigSparclesHolder != null)
				{
					_bigSparcles.GetParent().RemoveChild(_bigSparcles, ComponentRemoveMode.ByReparent);
					bigSparclesHolder.AddChild(_bigSparcles);
					_bigSparcles.PostStateMachineEvent("anim");
				}
				// Runs after the sparkles move so the level just left is dimmed and its top item
				// reset.
				ResetPreviosJackpotItem(scene, currentLevel);
			}, true);
		}

		private void ResetPreviosJackpotItem(GameComponent round, int currentLevel)
		{
			// Level 0 has no previous item to dim.
			if (currentLevel != 0)
			{
				int previousLevel = currentLevel - 1;
				round.FindById($"jackpot_{previousLevel}").PostStateMachineEvent("dimmed");
				GameComponent previousTopItem = round.FindById($"jackpot_{previousLevel}_top");
				if (previousTopItem != null)
				{
					previousTopItem.PostStateMachineEvent("default");
				}
			}
		}

		private AbstractAction GetSparclesShowAction(int currentLevel)
		{
			return new FuncIntervalAction(delegate
			{
				_smallSparcles.PostStateMachineEvent("default");
				_bigSparcles.PostStateMachineEvent("default");
				GameComponent scene = base.MiniGameEngine.CurrentRound.Scene;
				// Only one sparkle is shown: small for levels below 4, big for 4 and up. The
				// holder is activated and made visible here, unlike in the move action.
				if (currentLevel < MinTopJackpotIndex)
				{
					GameComponent smallSparclesHolder = scene.FindById($"jackpot_{currentLevel}").FindById(SmallSparclesHolderId);
					if (smallSparclesHolder != null)
					{
						smallSparclesHolder.Active = true;
						smallSparclesHolder.Visible = true;
						_smallSparcles.PostStateMachineEvent("anim");
					}
				}
				else
				{
					GameComponent bigSparclesHolder = scene.FindById($"jackpot_{currentLevel}_top")?.FindById(BigSparclesHolderId);
					if (bigSparclesHolder != null)
					{
						bigSparclesHolder.Active = true;
						bigSparclesHolder.Visible = true;
						_bigSparcles.PostStateMachineEvent("anim");
					}
				}
			}, true);
		}

		private IMessageCore GetFinalRoundMessage(BonusLevelResponse response, int expectedLevel)
		{
			return GetLoseRoundMessage(response, expectedLevel);
		}

		private bool IsTopJackpotWin(int expectedLevel)
		{
			// Strictly greater, so level 4 itself does not count as a top win.
			return expectedLevel > MinTopJackpotIndex;
		}

		private string GetButtonStateId(BonusLevelResponse response, bool isSelectedButton)
		{
			// The selected button uses levelAmount and the other uses values[0]. Zero gives
			// up0collect, 3 gives up3, and -2 gives up2collect.
			int amount = (isSelectedButton ? ((int)response.levelAmount) : response.values[0]);
			if (amount == 0)
			{
				return string.Format(UpAndCollectTemplateStateId, amount);
			}
			if (amount >= 0)
			{
				return string.Format(UpTemplateStateId, amount);
			}
			return string.Format(UpAndCollectTemplateStateId, -amount);
		}
	}
}
