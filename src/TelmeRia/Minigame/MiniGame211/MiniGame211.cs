/*
 * Runs a pick-style bonus round in two phases through a swappable converter delegate. Intro reads
 * the player's first selection to set the number of picks, then switches the converter to Bonus,
 * which handles each later pick until the game reports it finished. Each pick updates shared state
 * (picks left, selected indexes, a count of non-coin prizes), and that state feeds the jackpot
 * tier string and the final reveal and finish messages. Jackpot values and prize values are scaled
 * by bet times lines. Restoring an interrupted game rebuilds the same state from additional values
 * in the response and goes straight to the Bonus converter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Monosyne.Ext;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils;

namespace TelmeRia.Minigame.MiniGame211
{
    public class MiniGame211 : MiniGamePluginWithIdleTimer<MiniGame211BonusLevelResponse, TelmeRia.Slot.SlotCommon.Slot211.Slot211Config>
    {
        #region Constants

        /// <summary>
        /// Round indexes passed to NextRoundMessage. Bonus follows Intro, and the game ends in
        /// WinJackpot when any non-coin prize was picked, otherwise in Win.
        /// </summary>
        private static class Rounds
        {
            public const int Intro = 0;
            public const int Bonus = 1;
            public const int Win = 2;
            public const int WinJackpot = 3;
        }

        private const string PicksLeftName = "picksLeft";
        private const string JackpotsValuesName = "jackpotsValues";
        private const string JackpotStateName = "jackpotState";
        /// <summary>
        /// Passed to the base constructor as the number of pickable items.
        /// </summary>
        private const int ItemsCount = 13;

        #endregion

        #region Members

        /// <summary>
        /// Picks remaining. Set from the icon value at the intro selection or, on restore, from
        /// bonusMaxLevel minus the picks already made; decremented as each pick is handled.
        /// </summary>
        private int _lives;
        /// <summary>
        /// Number of picked prizes whose type is not coins. It drives the jackpot tier and decides
        /// whether the finish goes to the jackpot round.
        /// </summary>
        private int _diamondsCount;

        /// <summary>
        /// Current handler for incoming responses. It starts as Intro and is replaced by Bonus once
        /// the intro messages are enumerated or a game is restored; RunIdleAnimation compares
        /// against it.
        /// </summary>
        private Func<MiniGame211BonusLevelResponse, IEnumerable<MinigameEngine.Infrastructure.Messaging.IMessageCore>> _converter;
        protected override int IdleAnimationMinInterval { get { return CustomConfig.BonusGame.IdleAnimationMinInterval; }}
        protected override int IdleAnimationMaxInterval { get { return CustomConfig.BonusGame.IdleAnimationMaxInterval; } }

        private readonly List<int> _selectedItems = new List<int>();
        private readonly List<double> _jackpotsValues = new List<double>();
        private readonly List<MiniGame211BonusPrizeMessage> _bonusPrizeMessages = new List<MiniGame211BonusPrizeMessage>();

        #endregion

        #region Constructors

        public MiniGame211(Slots.Common.Slot.IGameService gameService, Slots.Common.Machines.MinigameStartParams startParams, Slots.Common.SlotsGame game, int miniGameId = 211)
            : base(miniGameId, gameService, startParams, ItemsCount, game)
        {
            _converter = Intro;
        }

        #endregion

        #region Public Methods

        protected override void InitializeStartMessage(MinigameEngine.Infrastructure.Messaging.IRoundMessage initMessage, MiniGame211BonusLevelResponse response)
        {
            base.InitializeStartMessage(initMessage, response);
            _bonusPrizeMessages.AddRange(response.bonusPrizeMessages);
            // Example: a value of 50 with InitialBet 1 and InitialLines 20 gives 1000.
            _jackpotsValues.AddRange(response.values.Select(x => (x*GetBet())));
        }

        protected override void RunIdleAnimation()
        {
            // Delegate equality holds while the converter still points at Intro, so idle animation
            // stays off until the intro phase is over.
            if (_converter != Intro)
                base.RunIdleAnimation();
        }

        #endregion

        #region BonusLogic

        /// <summary>
        /// Treats the icon at the user's selection as the number of picks, then yields the intro
        /// reveal of all icons and a move to the Bonus round. Because this is an iterator, the
        /// switch to Bonus happens only after the caller enumerates past the last yield.
        /// </summary>
        private IEnumerable<MinigameEngine.Infrastructure.Messaging.IMessageCore> Intro(MiniGame211BonusLevelResponse response)
        {
            // Example: icons [3, 5, 4] with selection 1 gives 5 picks.
            _lives = (int) response.icons[response.userSelection];

            yield return new MinigameEngine.Core.Messaging.RoundMessage(MinigameEngine.Infrastructure.Messaging.MessageResult.GameIntro)
            {
                AllValues = response.icons.Cast<object>(),
                SelectionArgs = GetSelectionArgs(response.userSelection),
            };

            yield return new MinigameEngine.Core.Messaging.NextRoundMessage(Rounds.Bonus, GetStartBonusMessage(response));

            _converter = Bonus;
        }

        /// <summary>
        /// Builds the opening Bonus round message with the full pick count, the scaled jackpot
        /// values and a zero total win.
        /// </summary>
        private MinigameEngine.Infrastructure.Messaging.IRoundMessage GetStartBonusMessage(MiniGame211BonusLevelResponse response)
        {
            var message = new MinigameEngine.Core.Messaging.RoundMessage(MinigameEngine.Infrastructure.Messaging.MessageResult.Bonus)
            {
                Picks = _lives
            };
            message.SetValue(PicksLeftName, _lives);
            message.SetValue(JackpotsValuesName, _jackpotsValues);
            message.SetValue("totalWin", 0);

            return message;
        }

        /// <summary>
        /// Handles one pick: records the index, decrements picks left, looks up the prize by
        /// response.levelAmount, and reports its state, value, running total and jackpot tier. When
        /// BonusGameState is Finished, it stops the timer and message queue and raises the
        /// extra-win event. It then yields the reveal of unpicked items and the move to the Win or
        /// WinJackpot round.
        /// </summary>
        private IEnumerable<MinigameEngine.Infrastructure.Messaging.IMessageCore> Bonus(MiniGame211BonusLevelResponse response)
        {
            _selectedItems.Add(response.userSelection);
            _notSelectedItems.Remove(response.userSelection);

            var prizeMessage = new MinigameEngine.Core.Messaging.RoundMessage(MinigameEngine.Infrastructure.Messaging.MessageResult.GameIntro);
            prizeMessage.SetValue("selectedIndex", response.userSelection);
            // Pre-decrement, so the message carries the picks left after this pick.
            prizeMessage.SetValue(PicksLeftName, --_lives);

            // First throws if no prize has this id.
            var item = _bonusPrizeMessages.First(x => x.id == response.levelAmount);
            if (item.type != Slots.Common.API.Model.Machine.BonusPrizeType.coins)
            {
                _diamondsCount++;
            }

            prizeMessage.SetValue("selectedState", GetPrizeState(item, "win"));
            prizeMessage.SetValue("selectedValue", GetPrizeValue(item));
            prizeMessage.SetValue("totalWin", response.amount.ToCommaSeparatedString());
            prizeMessage.SetValue(JackpotStateName, GetJackpotState(_diamondsCount));

            yield return prizeMessage;

            if (BonusGameState == BonusState.Finished)
            {
                StopTimer();
                StopMessagesQueue(true);
                ClearMessagesQuery();
                EventAggregator.SendMessage(new TelmeRia.Shared.Slot.Events.SlotEvents.BonusExtraWin(response.winType));

                yield return GetFinalMessage(response);
                var finishMessage = GetFinishMessage(response);
                yield return new MinigameEngine.Core.Messaging.NextRoundMessage(IsJackpotWin() ? Rounds.WinJackpot : Rounds.Win, finishMessage);
                // Sent only when the caller enumerates past the finish round message.
                SendProgressiveCompletedEvent();
            }        
        }

        /// <summary>
        /// True once any non-coin prize was picked; with none, the game ends in the plain Win
        /// round.
        /// </summary>
        bool IsJackpotWin()
        {
            return _diamondsCount > 0;
        }

        /// <summary>
        /// Builds the RevealAll message from every icon index not in _selectedItems, mapping each
        /// icon value to its prize by id and showing it dimmed.
        /// </summary>
        private MinigameEngine.Infrastructure.Messaging.IMessageCore GetFinalMessage(Slots.Common.API.Model.Machine.BonusLevelResponse response)
        {
            var states = new List<string>();
            var values = new List<string>();

            for (var i = 0; i < response.icons.Count; i++)
            {
                if (_selectedItems.Contains(i)) continue;

                // Icon values here are prize ids; First throws when one has no matching prize.
                var item = _bonusPrizeMessages.First(x => x.id == response.icons[i]);
                states.Add(GetPrizeState(item, "dim"));
                values.Add(GetPrizeValue(item));
            }

            var message = new MinigameEngine.Core.Messaging.RoundMessage(MinigameEngine.Infrastructure.Messaging.MessageResult.RevealAll);
            message.SetValue("notSelectedIndexes", _notSelectedItems);
            message.SetValue("notSelectedStates", states);
            message.SetValue("notSelectedValues", values);

            return message;
        }

        #endregion

        #region Convert

        /// <summary>
        /// Rebuilds state after an interrupted game. It re-runs start initialization, switches the
        /// converter to Bonus, replays earlier pick indexes and prize ids, and recounts diamonds.
        /// It then queues a RestoreBonus message and returns a Bonus round move that skips the
        /// start animation.
        /// </summary>
        protected override MinigameEngine.Infrastructure.Messaging.INextRoundMessage CreateRestoreMessages(MiniGame211BonusLevelResponse bonusMessage)
        {
            var startMessage = new MinigameEngine.Core.Messaging.RoundMessage(MinigameEngine.Infrastructure.Messaging.MessageResult.Restore);
            InitializeStartMessage(startMessage, bonusMessage);

            var message = new MinigameEngine.Core.Messaging.RoundMessage(MinigameEngine.Infrastructure.Messaging.MessageResult.RestoreBonus);
            _converter = Bonus;

            // Missing lists are treated as empty, which gives a restore with no picks made.
            var selectedIds = bonusMessage.GetAdditionalValueList<int>("USER_CHOISE_IN_NEW_LEWEL") ?? new List<int>();
            var selectedPrizeIds = bonusMessage.GetAdditionalValueList<int>("RESTORE_ICONS") ?? new List<int>();

            for (int i = 0; i < selectedIds.Count; i++)
            {
                var id = selectedIds[i];
                _selectedItems.Add(id);
                _notSelectedItems.Remove(id);
            }

            var selectedPrizeStates = new List<string>();
            var selectedPrizeValues = new List<string>();

            for (var i = 0; i < selectedPrizeIds.Count; i++)
            {
                var prize = _bonusPrizeMessages.First(x => x.id == selectedPrizeIds[i]);
                selectedPrizeStates.Add(GetPrizeState(prize, "win"));
                selectedPrizeValues.Add(GetPrizeValue(prize));
                if (prize.type != Slots.Common.API.Model.Machine.BonusPrizeType.coins)
                {
                    _diamondsCount++;
                }
            }

            // Example: bonusMaxLevel 6 with 2 restored prizes leaves 4 picks.
            _lives = bonusMessage.bonusMaxLevel - selectedPrizeIds.Count;

            message.Picks = _lives;
            message.SetValue(PicksLeftName, _lives);
            message.SetValue(JackpotsValuesName, _jackpotsValues);
            message.SetValue("totalWin", bonusMessage.amount.ToCommaSeparatedString());
            message.SetValue(JackpotStateName, GetJackpotState(_diamondsCount));
            message.SetValue("selectedIndexes", selectedIds);
            message.SetValue("selectedStates", selectedPrizeStates);
            message.SetValue("selectedValues", selectedPrizeValues);
            message.SelectionArgs = new MinigameEngine.Infrastructure.Messaging.SelectionEventArgs(selectedIds, -1);
            
            RestoreMessages.Add(message);

            return new MinigameEngine.Core.Messaging.NextRoundMessage(Rounds.Bonus, startMessage)
            {
                PlayStartAnimation = false
            };
        }

        #endregion

        #region GetFinish

        /// <summary>
        /// Splits the total win into the jackpot part (response.jackpot times bet) and the rest.
        /// Example: totalWin 1500, jackpot 20 and bet 50 give jackpotWin 1000 and coinsWin 500. A
        /// coinsWin of 0.1 or less hides the coins display.
        /// </summary>
        protected override MinigameEngine.Infrastructure.Messaging.IRoundMessage GetFinishMessage(MiniGame211BonusLevelResponse response, string formula = null)
        {
            var finishMessage = base.GetFinishMessage(response, formula);
            var jackpot = response.jackpot * GetBet();
            var baseWin = response.totalWin - jackpot;

            finishMessage.SetValue(JackpotStateName, GetJackpotState(_diamondsCount));
            finishMessage.SetValue("jackpotWin", jackpot);
            finishMessage.SetValue("coinsWin", baseWin);
            finishMessage.SetValue("coinsState", baseWin > 0.1 ? "show" : "hide");

            return finishMessage;
        }

        protected override IEnumerable<MinigameEngine.Infrastructure.Messaging.IMessageCore> ConvertResponseToMessage(MiniGame211BonusLevelResponse response, int localSelection)
        {
            // Delegates to whichever phase handler is current; localSelection is not used.
            return _converter(response);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Coin prize scaled by bet and formatted as a shortened string.
        /// </summary>
        string GetPrizeValue(MiniGame211BonusPrizeMessage prize)
        {
            return (prize.coinsPrize * GetBet()).ToShortenedString();
        }

        string GetPrizeState(MiniGame211BonusPrizeMessage prize, string state)
        {
            // Any non-coin type counts as a diamond, e.g. state "win" with a diamond prize gives
            // "win_diamond".
            return prize.type != Slots.Common.API.Model.Machine.BonusPrizeType.coins ? state + "_diamond" : state + "_coins";
        }

        /// <summary>
        /// Total bet used for every scaling in this class: bet per line times lines.
        /// </summary>
        double GetBet()
        {
            return InitialBet*InitialLines;
        }

        /// <summary>
        /// Maps the diamond count to a tier name: 0 default, 1 mini, 2 minor, 3 major, and any
        /// other value, including negatives, mega.
        /// </summary>
        string GetJackpotState(int diamondsCount)
        {
            switch (diamondsCount)
            {
                case 0:
                    return "default";
                case 1:
                    return "mini";
                case 2:
                    return "minor";
                case 3:
                    return "major";
                case 4:
                case 5:
                    return "mega";
            }

            return "mega";
        }

        #endregion
    }
}
