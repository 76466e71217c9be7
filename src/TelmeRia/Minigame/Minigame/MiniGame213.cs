/*
 * Runs a 20-item pick bonus game. Each server response becomes a reveal message for the picked
 * item, and a resumed session is rebuilt from the recorded picks. When the bonus state reaches
 * End, the unpicked items are revealed with shuffled leftover prizes before the finish popup.
 * _icons holds the icons already seen, so each response's new icons can be sliced off its tail.
 * _notSelectedItems, inherited from the base, shrinks with every pick and drives both the picks
 * count and the final reveal.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Minigame.Minigame.MiniGame184;
using TelmeRia.Minigame.MiniGamePluginV3;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using Slots.Common.Utils;

#endregion

namespace TelmeRia.Minigame.Minigame
{
    public class MiniGame213 : MiniGamePluginWithIdleTimer<BonusLevelResponse<Slot184BonusPrizeMessage>>
    {
        /// <summary>
        /// Passed to the base constructor as the number of pickable items.
        /// </summary>
        private const int ItemsCount = 20;

        /// <summary>
        /// Prize and icon id that is always reported as WinType.Jack and that switches the finish
        /// popup to win_jp.
        /// </summary>
        private const int LION = 4;

        #region KeysProperties

        private const string PicksKey = "picks";
        private const string WinCoinsKey = "winCoins";
        private const string WinTypeKey = "winType";
        private const string ItemIdKey = "itemId";
        #endregion

        /// <summary>
        /// Icons already received; its count marks where the next response's new icons start, so it
        /// is replaced after each response and on restore.
        /// </summary>
        private List<long> _icons = new List<long>();
        private readonly Random _random = new Random();

        public MiniGame213(
            IGameService gameService,
            MinigameStartParams startParams,
            int miniGameId,
            SlotsGame game) : base(miniGameId, gameService, startParams, ItemsCount, game)
        {}

        protected override void InitializeStartMessage(IRoundMessage initMessage,
            BonusLevelResponse<Slot184BonusPrizeMessage> bonusMessage)
        {
            base.InitializeStartMessage(initMessage, bonusMessage);
            // Picks is the number of items still unpicked, while the picks key carries the levels
            // left as reported by the server.
            initMessage.Picks = _notSelectedItems.Count;
            initMessage.SetValue(PicksKey, GetPicksLeft(bonusMessage));

            initMessage.TotalWin = (long)bonusMessage.totalWin;
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse<Slot184BonusPrizeMessage> bonusMessage)
        {
            var winTypes = new List<int>();
            var winValues = new List<string>();
            var winType = -1;
            var winIndex = -1;
            var formula = "0";
            var value = new RoundMessage()
            {
                Result = MessageResult.Default
            };

            // The two lists are parallel: position k of the user's selections pairs with the prize
            // id at position k of the restored icons.
            var userSelections = bonusMessage.GetAdditionalValueList<int>("USER_CHOISE_IN_NEW_LEWEL");
            var restoreIndexes = bonusMessage.GetAdditionalValueList<int>("RESTORE_ICONS");
            if (restoreIndexes != null && userSelections != null)
            {
                _icons = restoreIndexes.Select(i => (long)i).ToList() ?? _icons;
                var unique = userSelections.Distinct().ToList();
                for (var j = 0; j < unique.Count; j++)
                {
                    // For an item selected more than once, IndexOf starting after the previous hit
                    // walks its positions in turn. With selections [3,7,3], item 3 resolves
                    // positions 0 then 2, and only the last prize's type and value are kept for
                    // it.
                    var indexes = userSelections.Where(i => i == unique[j]).ToList();
                    winIndex = -1;
                    for (var i = 0; i < indexes.Count; i++)
                    {
                        winIndex = userSelections.IndexOf(indexes[i], winIndex + 1);
                        var message = GetPrizeMessage(bonusMessage, restoreIndexes[winIndex]);

                        winType = restoreIndexes[winIndex] == LION ? (int)WinType.Jack : GetWinType(message.type);
                        // A zero multiplier keeps the previous formula, which is not reset between
                        // items.
                        formula = message.multiplier > 0 ? FormatWinValue(message.multiplier *
                                                                          bonusMessage.averageBet) : formula;
                    }
                    winTypes.Add(winType);
                    winValues.Add(formula);
                }
                for (var i = 0; i < unique.Count; i++)
                {
                    _notSelectedItems.Remove(unique[i]);
                }
                value.SetValue(ItemIdKey, unique);
                value.SetValue(WinTypeKey, winTypes);
                value.SetValue(WinCoinsKey, winValues);
                value.SelectionArgs = new SelectionEventArgs(unique, -1);
                value.Picks = _notSelectedItems.Count;
                // All restored picks go out as one message with parallel lists of item ids, win
                // types and values.
                RestoreMessages.Add(value);
            }
            var endGameMessage = new RoundMessage()
            {
                Result = MessageResult.EnabledSpinButton
            };
            endGameMessage.Picks = _notSelectedItems.Count;

            endGameMessage.TotalWin = (long)bonusMessage.amount;
            endGameMessage.SetValue(PicksKey, GetPicksLeft(bonusMessage));

            // The returned round ends the restore with the spin button enabled and skips the start
            // animation.
            return new NextRoundMessage(1, endGameMessage)
            {
                PlayStartAnimation = false
            };
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(
            BonusLevelResponse<Slot184BonusPrizeMessage> bonusMessage, int localSelection)
        {
            var winType = -1;
            var winValue = "0";
            // Only the icons beyond those already seen belong to this pick. With 3 known icons and
            // 4 received, GetRange(3, 1) takes the last one; a list shorter than _icons makes
            // GetRange throw.
            var newIcons = bonusMessage.icons.GetRange(_icons.Count, bonusMessage.icons.Count - _icons.Count);
            _icons = bonusMessage.icons;
            for (var index = 0; index < newIcons.Count; index++)
            {
                var message = GetPrizeMessage(bonusMessage, newIcons[index]);
                winType = newIcons[index] == LION ? (int) WinType.Jack : GetWinType(message.type);
                winValue = message.multiplier > 0 ? FormatWinValue(message.multiplier*bonusMessage.averageBet) : winValue;
            }
            _notSelectedItems.Remove(bonusMessage.userSelection);
            // True when the last new icon resolves to WinType.Bonus, that is a non-lion prize of
            // the default type. It switches the three animation keys below and makes picksBefore
            // one less than the levels left.
            var jackIsWin = winType == (int)WinType.Bonus;
            var value = new RoundMessage()
            {
                Result = MessageResult.WinBonusGame
            };
            value.SetValue(ItemIdKey, bonusMessage.userSelection);
            value.SetValue(WinTypeKey, winType);
            value.SetValue(WinCoinsKey, winValue);
            value.SetValue(PicksKey, GetPicksLeft(bonusMessage));
            value.SetValue("isPick", jackIsWin ? "anim" : "default");
            value.SetValue("picksBefore", jackIsWin ? GetPicksLeft(bonusMessage) - 1 : GetPicksLeft(bonusMessage) );
            value.SetValue("picksAnim", jackIsWin ? "win" : "anim");
            value.SelectionArgs = GetSelectionArgs(bonusMessage.userSelection);
            value.Picks = _notSelectedItems.Count;
            value.TotalWin = (long)bonusMessage.amount;
            yield return value;
            // On the last pick, the queue is stopped and cleared. The reveal of unpicked items and
            // the finish round then follow this pick's message.
            if (BonusGameState == BonusState.End)
            {
                StopMessagesQueue(true);
				ClearMessagesQuery();

                yield return GetFinalMessage(bonusMessage);
                var finishMessage = GetFinishMessage(bonusMessage);
                yield return new NextRoundMessage(MiniGameEngine.LastRoundIndex, finishMessage);
                // Because this is an iterator, the progressive-completed event is sent only when
                // the consumer asks for an element after the finish round.
                SendProgressiveCompletedEvent();
            }
        }

        protected override IRoundMessage GetFinishMessage(BonusLevelResponse<Slot184BonusPrizeMessage> bonusMessage,
            string formula = null)
        {
            var message = base.GetFinishMessage(bonusMessage, formula);
            message.TotalWin = (long) bonusMessage.totalWin;

            // Any lion among all received icons turns the popup into the jackpot variant.
            message.SetValue("popupState", bonusMessage.icons.IndexOf(LION) > -1 ? "win_jp" : "win");
            message.SetValue(WinCoinsKey, (long)bonusMessage.totalWin);

            return message;
        }

        protected override string[] IdleAnimationsIds()
        {
            return new[] {"jump"};
        }

        private string FormatWinValue(double win)
        {
            return win.ToShortenedStringEx();
        }

        private IMessageCore GetFinalMessage(BonusLevelResponse<Slot184BonusPrizeMessage> bonusMessage)
        {
            var winTypes = new List<int>();
            var winValues = new List<string>();
            // This is the response's own list, so the sort, reverse and RemoveRange below change
            // bonusMessage.values in place.
            var prizeIndexes = bonusMessage.values;
            // Trims the prize ids to one per unpicked item. With 8 ids and 5 unpicked items, the 3
            // smallest ids are dropped after the descending sort, leaving the 5 largest.
            var remove = prizeIndexes.Count - _notSelectedItems.Count;
            prizeIndexes.Sort();
            prizeIndexes.Reverse();
            if (remove > 0)
            {
                prizeIndexes.RemoveRange(prizeIndexes.Count - remove, remove);
            }
            // Ordering by random keys shuffles which leftover prize lands on which unpicked item,
            // since the two are paired by position with _notSelectedItems.
            var prizeIndexesShuffle = prizeIndexes.OrderBy(a =>
                _random.Next()).ToList();
            for (var index = 0; index < prizeIndexesShuffle.Count; index++)
            {
                var message = GetPrizeMessage(bonusMessage, prizeIndexesShuffle[index]);
                var winType = prizeIndexesShuffle[index] == LION ? (int)WinType.Jack : GetWinType(message.type);
                // A prize with no multiplier borrows the multiplier of the smallest kept id, which
                // is the last entry of the descending list.
                var multiplier = message.multiplier > 0 ? message.multiplier : GetPrizeMessage(bonusMessage, prizeIndexes.Last()).multiplier;
                var win = multiplier*bonusMessage.averageBet;
                winTypes.Add(winType);
                winValues.Add(FormatWinValue(win));
            }

            var value = new RoundMessage()
            {
                Result = MessageResult.DefaultDataTransfer
            };
            value.SetValue(ItemIdKey, _notSelectedItems);
            value.SetValue(WinTypeKey, winTypes);
            value.SetValue(WinCoinsKey, winValues);
            return value;
        }

        /// <summary>
        /// Levels remaining; for example, max level 5 and level 2 give 3.
        /// </summary>
        private long GetPicksLeft(BonusLevelResponse<Slot184BonusPrizeMessage> bonusMessage)
            => bonusMessage.bonusMaxLevel - bonusMessage.bonusLevel;

        /// <summary>
        /// First throws InvalidOperationException when no prize has the id.
        /// </summary>
        private Slot184BonusPrizeMessage GetPrizeMessage(BonusLevelResponse<Slot184BonusPrizeMessage> bonusMessage, long bonusPrizeId)
            => bonusMessage.bonusPrizeMessages.First(x => x.id == bonusPrizeId);

        private int GetWinType(BonusPrizeType type)
        {
            // Any non-default prize type counts as a nice win; the default type maps to Bonus.
            return type != default(BonusPrizeType) ? (int)WinType.NiceWin : (int)WinType.Bonus;
        }
    }
}
