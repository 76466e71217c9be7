/*
 * Runs a pick-based bonus game with an intro round and a garden round, turning each server
 * BonusLevelResponse into client round messages. ConvertResponseToMessage forwards every response
 * to the Converter delegate, which starts as Intro and becomes Garden after the intro pick or
 * right away on restore. Intro sets the pick count; each garden pick records the chosen item,
 * spends a pick and advances one of four jackpot progress counters. When the bonus state reports
 * finished, Garden stops the timer and message queue and emits the dimming and finish messages.
 * Jackpot value lists come from savedDataByLevels, loaded at start or during restore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using TelmeRia.Minigame.MiniGamePluginV3;

namespace TelmeRia.Minigame
{
    public class MiniGame142 : MiniGamePluginWithIdleTimer
    {
        /// <summary>
        /// Remaining picks: set by Intro from the chosen value or by restore from bonusMaxLevel,
        /// and lowered by one on each garden pick.
        /// </summary>
        private int _lives;
        /// <summary>
        /// Passed to the base class as the number of selectable items.
        /// </summary>
        private const int ItemsCount = 18;
        /// <summary>
        /// Positions in response.bonusGamePrizes read by GetFinishMessage and GetFormula.
        /// </summary>
        private const int CoinsPrizeIndex = 0;
        private const int JackpotPrizeIndex = 1;
        /// <summary>
        /// Round ids passed to NextRoundMessage.
        /// </summary>
        private static class Rounds 
        {
            public const int Intro = 0;
            public const int Garden = 1;
            public const int End = 2;
        }

        /// <summary>
        /// Index order matches _jackpotsProgress and the jackpot index in responses; it also builds
        /// keys such as "miniValues" and the finish jackpotStates.
        /// </summary>
        private readonly string[] _jackpotsNames = new[] { "mini", "minor", "major", "grand" };

        /// <summary>
        /// One int list per entry of savedDataByLevels; its count drives loops that also index the
        /// four-entry _jackpotsNames and _jackpotsProgress arrays.
        /// </summary>
        private readonly List<List<int>> _jackpotsValues = new List<List<int>>();

        /// <summary>
        /// Number of picks that have landed on each jackpot, by jackpot index.
        /// </summary>
        private readonly int[] _jackpotsProgress = new int[4];

        private readonly List<int> _selectedItems = new List<int>();

        /// <summary>
        /// Handler for the current round, swapped from Intro to Garden.
        /// </summary>
        private Func<BonusLevelResponse, IEnumerable<IMessageCore>> Converter;

        public MiniGame142(IGameService gameService, MinigameStartParams startParams, SlotsGame game)
            : base(142, gameService, startParams, ItemsCount, game)
        {
            // A fresh game begins in the intro round.
            Converter = Intro;
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            return Converter(response);
        }

        /// <summary>
        /// Rebuilds garden state from restore data, pairing selections[i] with jackpots[i], so the
        /// jackpot list must be at least as long as the selection list.
        /// </summary>
        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            var initMessage = new RoundMessage(MessageResult.Any) { Result = MessageResult.StartBonus2 };
            
            Converter = Garden;
            _lives = bonusMessage.bonusMaxLevel;

            var selections = bonusMessage.GetAdditionalValueList<int>("USER_CHOISE_IN_NEW_LEWEL") ?? new List<int>();
            var jackpots = bonusMessage.GetAdditionalValueList<int>("RESTORE_ICONS") ?? new List<int>();

            for (var i = 0; i < selections.Count; i++)
            {
                var selection = selections[i];
                _selectedItems.Add(selection);
                _notSelectedItems.Remove(selection);

                // Example: selections [3, 7] with jackpots [0, 2] leave mini and grand at 1 each.
                var jackpotIndex = jackpots[i];
                _jackpotsProgress[jackpotIndex]++;
            }

            var savedDataByLevels = bonusMessage.savedDataByLevels;
            _jackpotsValues.AddRange(savedDataByLevels.Select(x => x.Cast<int>().ToList()));

            var jaclpotIndexes = new List<int>();
            var jackpotProgresses = new List<string>();

            for (var i = 0; i < _jackpotsValues.Count; i++)
            {
                jaclpotIndexes.Add(i);
                // Progress values are sent as strings here, while Garden sends them as ints.
                jackpotProgresses.Add(_jackpotsProgress[i].ToString());
                initMessage.SetValue($"{_jackpotsNames[i]}Values", _jackpotsValues[i]);
            }

            initMessage.Picks = _lives;
            initMessage.SetValue("picksLeft", _lives);
            initMessage.SetValue("jackpotIndexes", jaclpotIndexes);
            initMessage.SetValue("jackpotProgresses", jackpotProgresses);
            initMessage.SetValue("selectedIndexes", selections);
            initMessage.SetValue("selectedJackpots", jackpots);
            // Replays all restored selections; -1 is passed as the second argument.
            initMessage.SelectionArgs = new SelectionEventArgs(selections, -1);
            // The rebuilt state is queued as a restore message, and the returned StartBonus3
            // message enters the garden round without the start animation.
            RestoreMessages.Add(initMessage);

            var msg = new RoundMessage(MessageResult.Any) { Result = MessageResult.StartBonus3 };

            return new NextRoundMessage(Rounds.Garden, msg) { PlayStartAnimation = false };
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
        {
            base.InitializeStartMessage(initMessage, bonusMessage);

            var savedDataByLevels = bonusMessage.savedDataByLevels;
            _jackpotsValues.AddRange(savedDataByLevels.Select(x => x.Cast<int>().ToList()));
        }

        private IEnumerable<IMessageCore> Intro(BonusLevelResponse response)
        {
            //  заполняем данные по получившемуся значению
            _lives = response.values[response.userSelection];

            // The value under the user's pick becomes the number of garden picks, for example
            // values[userSelection] = 5 gives 5 picks.
            var next = new RoundMessage(MessageResult.Any) { Result = MessageResult.ResultIcon1 };

            // Sends every item value so the whole intro board can be revealed.
            next.AllValues = response.values.Cast<object>();
            next.SelectionArgs = GetSelectionArgs(response.userSelection);

            yield return next;

            yield return new NextRoundMessage(Rounds.Garden, GetStartGardenMessage(response));

            // Runs only once the enumerator moves past the second yield, so a consumer that stops
            // early leaves Converter on Intro.
            Converter = Garden;
        }

        private IEnumerable<IMessageCore> Garden(BonusLevelResponse response)
        {
            var msg = new RoundMessage(MessageResult.Any);

            //	заполняем данные по получившемуся значению
            _selectedItems.Add(response.userSelection);
            _notSelectedItems.Remove(response.userSelection);

            _lives--;
            // levelAmount carries the jackpot index, 0 to 3, that this pick landed on.
            var jackpotIndex = (int)response.levelAmount;
            // Pre-increment, so the message shows the new count: a second mini hit sends 2.
            var jackpotProgress = ++_jackpotsProgress[jackpotIndex];

            msg.Result = MessageResult.ResultIcon1;
            msg.SetValue("selectedIndex", response.userSelection);
            msg.SetValue("jackpotIndex", jackpotIndex);
            msg.SetValue("jackpotProgress", jackpotProgress);
            msg.SetValue("picksLeft", _lives);

            yield return msg;

            // Checked after the pick result is yielded; on finish, pending timer and queued
            // messages are cleared before the final messages go out.
            if (BonusGameState == BonusState.BonusFinished)
            {
                StopTimer();
                StopMessagesQueue(true);
                ClearMessagesQuery();
                yield return GetFinalMessage(response);
                var result = GetFinishMessage(response, GetFormula(response));
                yield return new NextRoundMessage(Rounds.End, result);

                // Sent after the last yield, so only when the enumeration runs to its end.
                SendProgressiveCompletedEvent();
            }
        }

        private IRoundMessage GetStartGardenMessage(BonusLevelResponse response)
        {
            var msg = new RoundMessage(MessageResult.Any);

            msg.Result = MessageResult.StartBonus1;
            msg.Picks = _lives;

            for (var i = 0; i < _jackpotsValues.Count; i++)
            {
                msg.SetValue($"{_jackpotsNames[i]}Values", _jackpotsValues[i]);
            }

            msg.SetValue("picksLeft", _lives);
            return msg;
        }

        private IMessageCore GetFinalMessage(BonusLevelResponse response)
        {
            // Collects the values of unselected items in index order, e.g. 18 values with items 2
            // and 5 picked give 16 values.
            var dimStates = new List<int>();

            for (var i = 0; i < response.values.Count; i++)
            {
                if (!_selectedItems.Contains(i)) dimStates.Add(response.values[i]);
            }

            var msg = new RoundMessage(MessageResult.Any);

            msg.Result = MessageResult.ResultIcon3;
            msg.SetValue("dimStates", dimStates);
            msg.SetValue("dimItems", _notSelectedItems);
            return msg;
        }

        protected override IRoundMessage GetFinishMessage(BonusLevelResponse response, string formula = null)
        {
            var msg = base.GetFinishMessage(response, formula);

            var coinsPrize = response.bonusGamePrizes[CoinsPrizeIndex];
            var jackpotPrize = response.bonusGamePrizes[JackpotPrizeIndex];

            // Coins plus jackpot give "jackpot_win_with_coins", jackpot alone gives
            // "jackpot_win_only", and any other case, including no prize, gives
            // "jackpot_win_coins".
            if (coinsPrize > 0 && jackpotPrize > 0) msg.SetValue("winState", "jackpot_win_with_coins");
            else if (jackpotPrize > 0) msg.SetValue("winState", "jackpot_win_only");
            else msg.SetValue("winState", "jackpot_win_coins");

            var additionalJackpots = (response.additionalIcons ?? new List<int>()).Cast<int>().ToList();
            // An empty or null icon list counts as one mini jackpot.
            if (additionalJackpots.Count == 0) additionalJackpots.Add(0);

            // Any count above two maps to "three_jackpots".
            if (additionalJackpots.Count == 1) msg.SetValue("jackpotsCountState", "one_jackpot");
            else if (additionalJackpots.Count == 2) msg.SetValue("jackpotsCountState", "two_jackpots");
            else msg.SetValue("jackpotsCountState", "three_jackpots");

            var jackpotStates = additionalJackpots.Select(x => _jackpotsNames[x]).ToList();
            msg.SetValue("jackpotStates", jackpotStates);

            // Display slots 0 to count-1, one per won jackpot.
            msg.SetValue("jackpotIndexes", Enumerable.Range(0, additionalJackpots.Count));

            msg.SetValue("prizeCoins", coinsPrize);
            msg.SetValue("prizeJackpot", jackpotPrize);
            return msg;
        }

        /// <summary>
        /// Builds the win formula text. With jackpot 500, coins 200, totalbet 50 and totalWin 700
        /// the first branch gives "500 + 4 X 50 = 700".
        /// </summary>
        private string GetFormula(BonusLevelResponse response)
        {
            var coinsPrize = response.bonusGamePrizes[CoinsPrizeIndex];
            var jackpotPrize = response.bonusGamePrizes[JackpotPrizeIndex];

            if (jackpotPrize > 0 && coinsPrize > 0)
            {
                return string.Format("{0} + {1} X {2} = {3}", StringFormater.StringSeparatedByCommaFromNumber(jackpotPrize), StringFormater.StringSeparatedByCommaFromNumber(coinsPrize / response.totalbet), StringFormater.StringSeparatedByCommaFromNumber(response.totalbet), StringFormater.StringSeparatedByCommaFromNumber(response.totalWin));
            }
            
            if (jackpotPrize > 0)
            {
                // A jackpot-only win shows the total equal to itself.
                return string.Format("{0} = {1}", StringFormater.StringSeparatedByCommaFromNumber(response.totalWin), StringFormater.StringSeparatedByCommaFromNumber(response.totalWin));
            }

            // Coins-only or no prize: totalWin divided by totalbet, times totalbet, equals
            // totalWin.
            return string.Format("{0} X {1} = {2}", StringFormater.StringSeparatedByCommaFromNumber(response.totalWin / response.totalbet), StringFormater.StringSeparatedByCommaFromNumber(response.totalbet), StringFormater.StringSeparatedByCommaFromNumber(response.totalWin));
        }
    }
}
