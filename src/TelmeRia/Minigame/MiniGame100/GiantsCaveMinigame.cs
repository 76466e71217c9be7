/*
 * Runs a three-round pick game with round indexes 0 to 2, allowing 8, 6 and 5 picks. Each server
 * response becomes a win, big-win or lose message that also carries the player's pick and a hand
 * pick. Picked positions collect in _selectedItems, which BreakSelection checks to block repeat
 * picks. While the bonus is unfinished and a response's choice count reaches the round's limit,
 * GetNextRoundMessage clears that set, advances the round index and schedules the start movie for
 * when the current round ends. GetRestoreMessage rebuilds the same message stream from saved pick
 * pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALVETIA.Common.UI.Movies;
using TelmeRia.Minigame.Minigame.MiniGame100.SubMinigames;
using ZALVETIA.SlotUIEssentials.UI;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Interface;
using MinigameEngine.Infrastructure.Messaging;
using MinigameEngine.Utils;
using Monosyne.Components;
using Monosyne.Ext.Utils;
using Monosyne.Utils;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Minigame.MiniGame100
{
	internal class GiantsCaveMinigame : ISubMinigame
	{
		private enum WinType
		{
			Win,
			BigWin,
			Lose
		}

		private const int LAST_ROUND_INDEX = 2;

		private const string USER_SELECTION_KEY = "UserSelection";

		private const string HAND_SELECTION_KEY = "HandSelection";

		private const string USER_VALUE_KEY = "UserValue";

		private const string HAND_VALUE_KEY = "HandValue";

		private const string CURRENT_JACK_KEY = "CurrentJack";

		private const string OLD_JACK_KEY = "OldJack";

		private const string DIM_INDEXES_KEY = "DimIndexes";

		private const string DIM_VALUES_KEY = "DimValues";

		private const string SOUND_INDEX_KEY = "SoundIndex";

		private const string NOT_SELECTED_ITEMS_KEY = "NotSelectedItems";

		/// <summary>
		/// Pick limit per round, indexed by _currentRoundIndex. A round changes when a response's
		/// userChoices count equals its entry, and GetWinMessage offers positions 0 up to this
		/// count minus one.
		/// </summary>
		private static readonly int[] MAX_PICKS_IN_ROUNDS = new int[3]
		{
			8, 6, 5
		};

		private int _currentRoundIndex;

		/// <summary>
		/// Called on each use rather than read once, so it yields whatever round the engine holds
		/// at that moment. It may return null, which the callers skip.
		/// </summary>
		private readonly Func<IRound> _currentRound;

		/// <summary>
		/// Positions already picked in the current round; emptied on each round change.
		/// </summary>
		private readonly HashSet<int> _selectedItems = new HashSet<int>();

		public GiantsCaveMinigame(Func<IRound> currentRound)
		{
			_currentRound = currentRound;
		}

		public void InitializeStartMessage(IRoundMessage initMessage)
		{
		}

		/// <summary>
		/// Returns true for a position already picked this round, which MiniGame100 then drops
		/// before its normal selection handling.
		/// </summary>
		public bool BreakSelection(int selection)
		{
			return _selectedItems.Contains(selection);
		}

		public INextRoundMessage GetRestoreMessage(BonusLevelResponse bonusMessage, List<IMessageCore> restoreMessages, Func<int, MinigameEngine.Infrastructure.Messaging.SelectionEventArgs> getSelectionArgs)
		{
			// The saved bonus level becomes the local round index; the engine's round number is
			// this plus one.
			_currentRoundIndex = (int)bonusMessage.bonusLevel;
			double bonusWinSum = bonusMessage.bonusWinSum;
			// Saved entries come in pairs: the player's pick, then the hand value.
			List<int> restoredChoices = bonusMessage.GetAdditionalValueList<int>("USER_CHOISE_IN_NEW_LEWEL");
			_selectedItems.UnionWith(restoredChoices);
			if (restoredChoices.Count > 0)
			{
				// Also read in pairs at the same indexes: the amount the player's pick won, then
				// the hand icon. It must hold at least as many entries as restoredChoices.
				List<int> restoredIcons = bonusMessage.GetAdditionalValueList<int>("RESTORE_ICONS");
				// Removes every replayed pick's win so the replay can add them back one at a time.
				// Example: bonusWinSum 100 with icons [10, 3, 20, 4] drops to 70, and the two
				// replays report 80 then 100.
				bonusWinSum -= restoredIcons.Where((int _, int i) => i % 2 == 0).Sum();
				List<int> handValues = new List<int>(restoredIcons.Count / 2);
				int replayedAmount = 0;
				for (int i = 0; i < restoredChoices.Count; i += 2)
				{
					// This one list is shared by every replayed response and grows with each pair,
					// so each replay sees all hand values so far, and its last entry is the
					// current hand pick.
					handValues.Add(restoredChoices[i + 1]);
					replayedAmount += restoredIcons[i];
					// An empty userChoices adds nothing to _selectedItems and never equals a
					// round's pick limit, so a replay yields only its win or lose message unless
					// GetBonusState reports Finished.
					BonusLevelResponse replayedResponse = new BonusLevelResponse
					{
						userSelection = restoredChoices[i],
						levelAmount = restoredIcons[i],
						values = handValues,
						icons = new List<long>
						{
							restoredIcons[i + 1]
						},
						userChoices = new List<int>(0),
						amount = bonusWinSum + replayedAmount
					};
					// AddRange enumerates the lazy iterator at once, so each replay's effects
					// happen before the next pair is added.
					restoreMessages.AddRange(GetRoundMessages(replayedResponse, null));
				}
			}
			// Silent message carrying the total before the replayed picks and the picked set, with
			// -1 as the selection index.
			RoundMessage restoreMessage = new RoundMessage(MessageResult.SilentWin)
			{
				TotalWin = (int)bonusWinSum,
				Picks = 0,
				SelectionArgs = new MinigameEngine.Infrastructure.Messaging.SelectionEventArgs(_selectedItems, -1)
			};
			return new NextRoundMessage(_currentRoundIndex + 1, restoreMessage);
		}

		/// <summary>
		/// An iterator: nothing here, including the update of _selectedItems, runs until the caller
		/// enumerates the result.
		/// </summary>
		public IEnumerable<IMessageCore> GetRoundMessages(BonusLevelResponse response, MinigameEngine.Infrastructure.Messaging.SelectionEventArgs selectionArgs)
		{
			_selectedItems.UnionWith(response.userChoices);
			switch (GetWinType(response))
			{
				case WinType.Win:
					yield return GetWinMessage(response);
					break;
				case WinType.Lose:
					yield return GetLoseMessage(response);
					break;
				case WinType.BigWin:
				{
					RoundMessage winMessage = GetWinMessage(response);
					winMessage.Result = MessageResult.BigWin;
					yield return winMessage;
					break;
				}
			}
			// A finished bonus ends with a plain NextRound message instead of a round change.
			if (response.GetBonusState() == BonusState.Finished)
			{
				yield return new RoundMessage(MessageResult.NextRound);
			}
			else if (MAX_PICKS_IN_ROUNDS[_currentRoundIndex] == response.userChoices.Count)
			{
				// Example: in round index 1, the response holding the sixth choice (limit 6)
				// triggers the round change.
				yield return GetNextRoundMessage(response);
			}
		}

		/// <summary>
		/// Any selection other than the last hand value is a win. Matching it loses, except in the
		/// last round once the picks reach that round's limit.
		/// </summary>
		private WinType GetWinType(BonusLevelResponse response)
		{
			if (response.userSelection != response.values.Last())
			{
				return WinType.Win;
			}
			// Example: in round index 2, a pick matching the hand on the fifth choice or later is
			// a BigWin; earlier, or in rounds 0 and 1, it is a Lose.
			if (_currentRoundIndex == LAST_ROUND_INDEX && response.userChoices.Count >= MAX_PICKS_IN_ROUNDS[_currentRoundIndex])
			{
				return WinType.BigWin;
			}
			return WinType.Lose;
		}

		private IMessageCore GetNextRoundMessage(BonusLevelResponse response)
		{
			// The total is taken from the response before the round index moves.
			RoundMessage nextRoundMessage = new RoundMessage(MessageResult.SilentWin)
			{
				TotalWin = (int)response.amount
			};
			// The index must advance before the NextRoundMessage is built, because the engine
			// round is the new index plus one; the cleared set then collects the next round's
			// picks.
			_currentRoundIndex++;
			_selectedItems.Clear();
			SubscribeOnEndRoundEvent();
			// The start animation is suppressed here; ProceedStartAnimation sends PlayMovie
			// instead once the current round ends.
			return new NextRoundMessage(_currentRoundIndex + 1, nextRoundMessage)
			{
				PlayStartAnimation = false
			};
		}

		/// <summary>
		/// Hooks ProceedStartAnimation to OnEnded of the round that is current now, passing add and
		/// remove delegates so EventUtils can detach it after one firing. With no current round,
		/// nothing is scheduled.
		/// </summary>
		private void SubscribeOnEndRoundEvent()
		{
			IRound round = _currentRound();
			if (round != null)
			{
				EventUtils.SubscribeFireOnceEvent(
					delegate(EventHandler a)
					{
						round.OnEnded += a;
					},
					delegate(EventHandler a)
					{
						round.OnEnded -= a;
					},
					ProceedStartAnimation
				);
			}
		}

		private void ProceedStartAnimation()
		{
			IRound round = _currentRound();
			if (round != null)
			{
				round.ProceedMessage(new RoundMessage(MessageResult.PlayMovie));
			}
		}

		private RoundMessage GetWinMessage(BonusLevelResponse response)
		{
			RoundMessage roundMessage = new RoundMessage(MessageResult.UserWin)
			{
				TotalWin = (int)response.amount
			};
			FillUserAndHandParams(roundMessage, response);
			// Lists positions 0 up to the round's limit minus one that are not yet picked.
			// Example: round index 1 (limit 6) with picks {0, 3} gives 1, 2, 4, 5.
			roundMessage.SetValue(NOT_SELECTED_ITEMS_KEY, Enumerable.Range(0, MAX_PICKS_IN_ROUNDS[_currentRoundIndex]).Except(_selectedItems));
			return roundMessage;
		}

		private RoundMessage GetLoseMessage(BonusLevelResponse response)
		{
			RoundMessage roundMessage = new RoundMessage(MessageResult.Lose)
			{
				TotalWin = (int)response.amount
			};
			List<int> dimIndexes = new List<int>();
			List<int> dimValues = new List<int>();
			// Icons at positions the player did not choose go into two parallel lists, positions
			// and values, in zIcons order.
			Icon[] unchosenIcons = (from icon in response.zIcons
						   where !response.userChoices.Contains(icon.position)
						   select icon).ToArray();
			for (int i = 0; i < unchosenIcons.Length; i++)
			{
				Icon dimIcon = unchosenIcons[i];
				dimIndexes.Add(dimIcon.position);
				dimValues.Add(dimIcon.value);
			}
			roundMessage.SetValue(DIM_INDEXES_KEY, dimIndexes);
			roundMessage.SetValue(DIM_VALUES_KEY, dimValues);
			FillUserAndHandParams(roundMessage, response);
			return roundMessage;
		}

		private void FillUserAndHandParams(RoundMessage message, BonusLevelResponse response)
		{
			int userSelection = response.userSelection;
			// The hand pick and the hand value are the last entries of values and icons.
			int handSelection = response.values.Last();
			double userValue = response.levelAmount;
			long handValue = response.icons.Last();
			int count = response.values.Count;
			message.SetValue(USER_SELECTION_KEY, userSelection);
			message.SetValue(HAND_SELECTION_KEY, handSelection);
			message.SetValue(USER_VALUE_KEY, userValue);
			message.SetValue(HAND_VALUE_KEY, handValue);
			// Parity of the number of hand values. Example: count 3 gives CurrentJack 1, OldJack 0
			// and SoundIndex {0, 1}; count 1 gives CurrentJack 1, an empty OldJack array and
			// SoundIndex {0}.
			message.SetValue(CURRENT_JACK_KEY, count % 2);
			message.SetValue(OLD_JACK_KEY, (count == 1) ? new object[0] : ((count - 1) % 2));
			message.SetValue(SOUND_INDEX_KEY, (count == 1) ? new int[1] : new int[2]
			{
				0,
				1
			});
		}

		/// <summary>
		/// Returns the message unchanged.
		/// </summary>
		public IMessageCore PrepareFinalMessage(IRoundMessage finishMessage)
		{
			return finishMessage;
		}
	}
}
