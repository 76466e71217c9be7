/*
 * Runs a five-item pick bonus whose level is chosen by the progress bonus id. It builds the items,
 * sends each pick to the server and turns every response into round messages for the scene. Each
 * response fills win amounts and win types into the items. A non-final response yields a win and a
 * custom message and re-enables unpicked items; the final one also yields a reveal of the unpicked
 * items and a total-win popup. Restore rebuilds the same item state from the stored choices, and
 * PickCount is shared by the click, restore and finish paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Core;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Configuration;
using MinigameEngine.Infrastructure.Messaging;
using MinigameEngine.Infrastructure.WinPopup.Message;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Models;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using Slots.Common.Utils;
using Slots.Common.ViewModel;
using TelmeRia;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Shared;
using IGameService = Slots.Common.Slot.IGameService;

namespace TelmeRia.Minigame.Minigame.MiniGame190
{
	/// <summary>
	/// TItem must derive from the MiniGame190PickItem class, so each item is a shared reference. A
	/// change made through any filtered list shows in every other list. Subclasses bind items to
	/// scene controls in InitializeItem.
	/// </summary>
	public abstract class MiniGame190<TItem, TResponse> : MiniGamePluginV3<TResponse> where TItem : MiniGame190PickItem, new() where TResponse : BonusLevelResponse<Slot190BonusPrizeMessage>
	{
		protected const string ActiveIndexesName = "activeIndexes";

		private const string InactiveIndexesName = "inactiveIndexes";

		private const string MissedIndexes = "missedIndexes";

		protected const string WinTypeName = "winType";

		private const string DimTypeName = "dimType";

		private const string WinAmountName = "winAmount";

		protected const string LevelName = "level";

		private const string StartSoundKey = "startSoundState";

		/// <summary>
		/// Win type codes written to messages: 0 is a cash prize that allows another pick, 1 is
		/// cash on the final pick, and 2 plus the jackpot id marks a jackpot.
		/// </summary>
		private const int CoinsAndPickAgainWinType = 0;

		private const int CoinsWinType = 1;

		private const int JackpotOffsetWinType = 2;

		private const int MainRoundIndex = 0;

		/// <summary>
		/// Used only as the list's initial capacity. The list holds LevelItemsCount items, while
		/// item indexes span both levels, 0 to 9.
		/// </summary>
		private const int TotalItemsCount = 10;

		private const int LevelItemsCount = 5;

		private readonly IList<TItem> _items = new List<TItem>(TotalItemsCount);

		protected int PickCount;

		private ISoundPlayerWrapper _itemClickSound;

		protected IList<int> ActiveIndexes;

		protected IList<int> InacitveIndexes;

		/// <summary>
		/// Bonus 18 uses scene items 0–4 and bonus 19 uses items 5–9. Properties indexing these
		/// maps throw KeyNotFoundException for any other ProgressBonusId.
		/// </summary>
		protected IDictionary<int, int> BonusIdToItemOffset { get; } = new Dictionary<int, int>
		{
			{ 18, 0 },
			{ 19, 5 }
		};

		protected virtual IDictionary<int, int> BonusIdToLevel { get; } = new Dictionary<int, int>
		{
			{ 18, 1 },
			{ 19, 2 }
		};

		protected virtual int ItemsOffset => BonusIdToItemOffset[base.ProgressBonusId];

		protected int Level => BonusIdToLevel[base.ProgressBonusId];

		/// <summary>
		/// Picks allowed per level; the finish step turns the unused remainder into pick-again
		/// reveals.
		/// </summary>
		protected IDictionary<int, int> BonusIdToMaxPicks { get; } = new Dictionary<int, int>
		{
			{ 18, 2 },
			{ 19, 3 }
		};

		protected virtual int MaxPicks => BonusIdToMaxPicks[base.ProgressBonusId];

		/// <summary>
		/// Selection flags are set by clicks and by restore. They decide which items count toward
		/// the total and which are revealed at the finish.
		/// </summary>
		private IEnumerable<TItem> SelectedItems => _items.Where((TItem i) => i.IsSelected);

		private IEnumerable<TItem> UnselectedItems => _items.Where((TItem i) => !i.IsSelected);

		public MiniGame190(IGameService gameService, MinigameStartParams startParams, SlotsGame game)
			: base(startParams.SubGameId, gameService, startParams, game)
		{
		}

		protected override void CreateCore(TResponse startGameMessage, MiniGameConfiguration gameConfig, int initialRoundId = 0)
		{
			// For bonus 19 (offset 5) the active indexes are 5–9 and the inactive ones 0–4. For
			// bonus 18 they are 0–4 and 5–9, so for both configured offsets the inactive range is
			// the other level's items.
			ActiveIndexes = Enumerable.Range(ItemsOffset, LevelItemsCount).ToList();
			InacitveIndexes = Enumerable.Range(LevelItemsCount - ItemsOffset, LevelItemsCount).ToList();
			CreateItems();
			base.CreateCore(startGameMessage, gameConfig, initialRoundId);
		}

		private void CreateItems()
		{
			for (int i = 0; i < LevelItemsCount; i++)
			{
				// ChoiceIndex (0–4) is sent to the server and matched in responses, while
				// ItemIndex is the scene-wide index. For example, bonus 19 with choice 2 gives
				// item 7.
				TItem item = new TItem
				{
					ChoiceIndex = i,
					ItemIndex = ItemsOffset + i
				};
				_items.Add(item);
			}
		}

		public override void Initialize()
		{
			_itemClickSound = Utils.GetSound(base.Scene.FindById<GameComponent>("item_click_sound")).ToSoundWrapper();
			foreach (TItem item in _items)
			{
				InitializeItem(item);
			}
		}

		protected abstract void InitializeItem(TItem item);

		protected void ProcessButtonClick(TItem item)
		{
			PickCount++;
			item.IsSelected = true;
			// Disables every item until the response arrives. CreateWinMessage re-enables only the
			// unpicked items, and only if the bonus continues.
			_items.ForEach(delegate(TItem i)
			{
				i.Button.SetIsTouchable(false);
			});
			SendSelectionRequestAsync(item.ChoiceIndex);
			_itemClickSound?.Play();
		}

		protected override void InitializeStartMessage(IRoundMessage initMessage, TResponse response)
		{
			// Resets picks for a fresh start; restore overrides both PickCount and the start sound
			// afterwards. Level 2 gives "play_2" and "lvl_2".
			PickCount = 0;
			initMessage.SetValue(ActiveIndexesName, ActiveIndexes);
			initMessage.SetValue(StartSoundKey, $"play_{Level}");
			initMessage.SetValue(LevelName, $"lvl_{Level}");
			initMessage.SetValue(InactiveIndexesName, InacitveIndexes);
		}

		private void UpdatePickItems(BonusLevelResponse<Slot190BonusPrizeMessage> response)
		{
			// Walks userChoices, icons and bonusGamePrizes in parallel, only up to the shortest
			// list, so a null or shorter list limits the update. First throws if a choice has no
			// matching item.
			int choiceCount = response.userChoices?.Count ?? 0;
			int iconCount = response.icons?.Count ?? 0;
			int prizeCount = response.bonusGamePrizes?.Count ?? 0;
			int i = 0;
			for (int sharedCount = Math.Min(Math.Min(choiceCount, iconCount), prizeCount); i < sharedCount; i++)
			{
				int choiceIndex = response.userChoices[i];
				TItem item = _items.First((TItem e) => e.ChoiceIndex == choiceIndex);
				item.WinAmount = response.bonusGamePrizes[i];
				// The icon at the same position selects the prize message whose id matches it, and
				// that message sets the item's win type.
				item.WinType = GetWinState(response.IsLast(), response.GetPrizeMessage((Slot190BonusPrizeMessage p) => p.id == (int)response.icons[i]));
			}
		}

		protected override INextRoundMessage CreateRestoreMessages(TResponse response)
		{
			RoundMessage roundMessage = new RoundMessage(MessageResult.Restore);
			RoundMessage startMessage = new RoundMessage(MessageResult.InitRound);
			InitializeStartMessage(startMessage, response);
			UpdatePickItems(response);
			// Missing choices count as none. PickCount stays 0, no items are marked and the extra
			// custom message is skipped.
			List<int> choices = response.userChoices ?? new List<int>();
			PickCount = choices.Count;
			List<TItem> items = _items.Where((TItem i) => choices.Contains(i.ChoiceIndex)).ToList();
			items.ForEach(delegate(TItem i)
			{
				i.IsSelected = true;
			});
			List<int> values = items.Select((TItem i) => i.ItemIndex).ToList();
			List<int> winTypes = items.Select((TItem i) => i.WinType).ToList();
			List<string> winAmounts = items.Select((TItem i) => FormatWinAmount(i.WinAmount)).ToList();
			roundMessage.SetValue("selectedIndexes", values);
			SetSelectedItemWinTypes(roundMessage, winTypes);
			roundMessage.SetValue(WinAmountName, winAmounts);
			// When picks were already made, the start sound is switched to "default" and a custom
			// message is queued ahead of the restore message.
			if (choices.Count > 0)
			{
				startMessage.SetValue(StartSoundKey, "default");
				RestoreMessages.Add(new RoundMessage(MessageResult.Custom));
			}
			RestoreMessages.Add(roundMessage);
			return new NextRoundMessage(MainRoundIndex, startMessage);
		}

		/// <summary>
		/// This is an iterator, so nothing runs until it is enumerated. NotifyBonusCompleted runs
		/// only when the consumer advances past the popup message.
		/// </summary>
		protected override IEnumerable<IMessageCore> ConvertResponseToMessage(TResponse response, int selection)
		{
			yield return CreateWinMessage(response, selection);
			if (!response.IsLast())
			{
				yield return new RoundMessage(MessageResult.Custom);
				yield break;
			}
			yield return CreateFinishMessage();
			yield return CreateFinalPopupMessage();
			NotifyBonusCompleted();
		}

		protected virtual void NotifyBonusCompleted()
		{
			SendProgressiveCompletedEvent();
		}

		private IMessageCore CreateWinMessage(BonusLevelResponse<Slot190BonusPrizeMessage> response, int selection)
		{
			RoundMessage roundMessage = new RoundMessage(MessageResult.Win);
			UpdatePickItems(response);
			// selection is the ChoiceIndex sent by ProcessButtonClick.
			TItem item = _items.First((TItem i) => i.ChoiceIndex == selection);
			roundMessage.SetValue("selectedIndexes", item.ItemIndex);
			roundMessage.SetValue(WinAmountName, FormatWinAmount(item.WinAmount));
			SetSelectedItemWinType(roundMessage, item.WinType);
			if (!response.IsLast())
			{
				UnselectedItems.ForEach(delegate(TItem i)
				{
					i.Button.SetIsTouchable(true);
				});
			}
			return roundMessage;
		}

		protected virtual void SetSelectedItemWinType<T>(RoundMessage message, T winType)
		{
			message.SetValue(WinTypeName, winType);
		}

		protected virtual void SetSelectedItemWinTypes<T>(RoundMessage message, IList<T> winTypes)
		{
			message.SetValue(WinTypeName, winTypes);
		}

		private IMessageCore CreateFinishMessage()
		{
			RoundMessage roundMessage = new RoundMessage(MessageResult.Finish);
			List<TItem> unselectedItems = UnselectedItems.ToList();
			// Unpicked cash or no-win items (win type below 2) may be shown as pick-again. They
			// are the same objects as in unselectedItems, so the change appears in the win types
			// read below.
			List<TItem> dimItems = unselectedItems.Where((TItem i) => i.WinType < JackpotOffsetWinType).ToList();
			// For example, bonus 19 ending after 2 of its 3 picks marks one such item as
			// pick-again.
			AddRandomPickAgainIndexes(dimItems, MaxPicks - PickCount);
			roundMessage.SetValue(LevelName, $"lvl_{Level}_end");
			SetNotSelectedItemsWinType(roundMessage, unselectedItems.Select((TItem i) => i.WinType).ToList());
			roundMessage.SetValue(MissedIndexes, unselectedItems.Select((TItem i) => i.ItemIndex).ToList());
			roundMessage.SetValue(WinAmountName, unselectedItems.Select((TItem i) => FormatWinAmount(i.WinAmount)).ToList());
			return roundMessage;
		}

		protected virtual void SetNotSelectedItemsWinType<T>(RoundMessage message, IList<T> winTypes)
		{
			message.SetValue(DimTypeName, winTypes);
		}

		private IMessageCore CreateFinalPopupMessage()
		{
			RoundMessage roundMessage = new RoundMessage(MessageResult.InitRound);
			// Only picked items count. For example, 1250.7 + 300.5 = 1551.2 is truncated to 1551,
			// which is both shared as the total and shown in the popup.
			double totalWin = Math.Truncate(SelectedItems.Sum((TItem i) => i.WinAmount));
			base.ShareTotalWin = Convert.ToInt64(totalWin);
			roundMessage.SetValue(WinAmountName, totalWin.ToCommaSeparatedString());
			// Targets the engine's last round rather than the main round.
			return new NextRoundMessage(base.MiniGameEngine.LastRoundIndex, roundMessage);
		}

		private string FormatWinAmount(double value)
		{
			return value.ToShortenedString(3, 1, "#.#", Slots.Common.Utils.TypeExtensions.RoundingMode.BankersRounding);
		}

		protected virtual int GetWinState(bool isLast, Slot190BonusPrizeMessage message)
		{
			// A jackpot with id 1 gives 3; a prize type other than cash or jackpot gives -1.
			int noWinState = -1;
			switch (message.type)
			{
			case BonusPrizeType.Cash:
				if (isLast)
				{
					return CoinsWinType;
				}
				return CoinsAndPickAgainWinType;
			case BonusPrizeType.Jackpot:
				return JackpotOffsetWinType + message.jackpotId;
			default:
				return noWinState;
			}
		}

		/// <summary>
		/// Draws distinct random positions in dimItems, retrying any repeat, and marks each chosen
		/// item as pick-again.
		/// </summary>
		protected virtual void AddRandomPickAgainIndexes(IList<TItem> dimItems, int pickAgainCount)
		{
			Random random = new Random();
			List<int> pickedIndexes = new List<int>();
			while (pickAgainCount-- > 0)
			{
				int index;
				do
				{
					index = random.Next(0, dimItems.Count);
				}
				while (pickedIndexes.Contains(index));
				pickedIndexes.Add(index);
				dimItems[index].WinType = CoinsAndPickAgainWinType;
			}
		}
	}
}
