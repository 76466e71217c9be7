/*
 * Runs a 15-item pick bonus. Each response reveals one item and its prize: coins or a multiplier
 * times the total bet added to the running win, extra picks, or the jackpot flag. Pick state lives
 * in fields; GetMainRoundMessage updates it per pick, and CreateRestoreMessages rebuilds it from
 * the response's additional values when resuming. When BonusGameState reports Finished, the
 * message queue is stopped, the remaining items are revealed dimmed, and the finish round shows
 * either the jackpot or the plain total.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TelmeRia;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Slot.Events.TopPanelEvents;
using TelmeRia.Slot.SlotCommon.Slot163;
using Monosyne.Components;
using Monosyne.Scene.V2;
using Monosyne.Scene.V3;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Configuration;
using MinigameEngine.Infrastructure.Messaging;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using Slots.Common.UI;
using Monosyne.Ext;
using Monosyne.Utils;
using Slots.Common.Utils;

namespace TelmeRia.Minigame.MiniGame200
{

    public class MiniGame200 : MiniGamePluginV3<BonusLevelResponse<BonusHalloweenResponse>, Slot163Config>
    {

        /// <summary>
        /// Value keys written onto round messages.
        /// </summary>
        private const string CurrentWinAmount = "currentWinAmount";
        private const string MainJackpotAmount = "mainJackpotAmount";
        private const string SelectedPicks = "selectedPicks";
        private const string PicksLeft = "picksLeft";
        private const string PickMore = "pickMore";
        private const string WinState = "winState";
        /// <summary>
        /// Jackpot equals 100 × total bet. For example, a total bet of 40 gives a jackpot of 4000.
        /// </summary>
        private const int JackpotMultiplier = 100;
        /// <summary>
        /// Items are numbered 0 to 14 and found in the scene as item_0 to item_14.
        /// </summary>
        private const int ItemsCount = 15;
        /// <summary>
        /// Total bet is the per-line bet times the line count. For example, 0.5 × 30 lines = 15.
        /// </summary>
        private readonly double _betValue;
        private readonly List<int> _selectedItems;
        /// <summary>
        /// Starts as all 15 indexes; picks and restored picks remove their index.
        /// </summary>
        private List<int> _notSelectedItems;
        private QueuedIdleStateAnimator _idleStateAnimator;
        /// <summary>
        /// Starts at 3 picks; a restore overwrites it with bonusMaxLevel.
        /// </summary>
        private int _picksLeft = 3;
        private double _currentWin;
        private bool _wonJackpot;
        private GameComponent _round;
        private AbstractNode _jpBoard;
        /// <summary>
        /// Set by CreateRestoreMessages and read in Initialize, so it only has an effect when the
        /// restore runs first.
        /// </summary>
        private bool _isRestore;

        public MiniGame200(IGameService gameService, MinigameStartParams startParams, SlotsGame game) 
            : base(200, gameService, startParams, game)
        {
            _notSelectedItems = new List<int>(Enumerable.Range(0, ItemsCount));
            _selectedItems = new List<int>();
            _betValue = startParams.Bet.Value * startParams.LinesCount;
        }

        public override void Initialize()
        {
            base.Initialize();

            // Requires the engine's current round to already have its scene.
            _round = MiniGameEngine.CurrentRound.Scene;

            _jpBoard = _round.FindById<AbstractNode>("jp_board");
            _jpBoard.PostStateMachineEvent("idle");
            // The animator runs on the game's frame pulse and is given the plugin's cancellation
            // token.
            _idleStateAnimator = new QueuedIdleStateAnimator(SlotsGame.FramePulse, 
                CancellationTokenSource.Token, 
                3000, 
                4000);
            for (int i = 0; i < ItemsCount; ++i)
            {
                // Each hat node is wrapped so the animator can post its "idle" event.
                var item = _round.FindById<AbstractNode>(string.Format("item_{0}", i));
                var height = new HatIdleStateItem(item);
                _idleStateAnimator.AddItem(height);
            }
            _idleStateAnimator.StartAnimationQueue();
            if (_isRestore)
            {
                // After the queue starts, a restored game clears it again.
                _idleStateAnimator.Clear();
            }
        }

        public override void Start()
        {
            base.Start();
            // The top panel is hidden while the bonus runs and shown again in Stop.
            EventAggregator.SendMessageAsync(new TopPanelVisible(false));
        }

        public override void Stop()
        {
            base.Stop();
            EventAggregator.SendMessageAsync(new TopPanelVisible(true));
        }

        protected virtual RoundMessage GetMainRoundMessage(BonusLevelResponse<BonusHalloweenResponse> response)
        {
            _selectedItems.Add(response.userSelection);
            _notSelectedItems.Remove(response.userSelection);

            // Single throws unless exactly one prize has the winningSet id.
            var multiplier = response.bonusPrizeMessages.Single(x => x.id == response.winningSet);
            // Coins use CoinsPrize; every other type, BigWin included, uses Multiplier. For
            // example, CoinsPrize 5 with a total bet of 40 gives a pick win of 200.
            var win = multiplier.type == BonusPrizeType.Coins ? multiplier.CoinsPrize : multiplier.Multiplier;
            var currentWin = _betValue * win;
            var picksNumber = multiplier.type == BonusPrizeType.AdditionalPicks ? multiplier.PicksNumber : 0;
            // Once set, the jackpot flag stays set for the rest of the bonus.
            _wonJackpot = _wonJackpot || multiplier.type == BonusPrizeType.BigWin;

            // PicksLeft is sent after the decrement but before extra picks are added; PickMore is
            // sent after. For example, with 3 picks left and an AdditionalPicks prize of 2,
            // PicksLeft is 2 and PickMore is 4.
            _picksLeft--;
            _currentWin += currentWin;
            var roundMessage = new RoundMessage(MessageResult.Bonus);
            SetCurrentAmount(roundMessage, _currentWin);
            roundMessage.SetValue("selectedIndex", response.userSelection);
            roundMessage.SetValue(SelectedPicks, picksNumber);
            roundMessage.SetValue("selectedValue", FormatWinValue(currentWin));
            roundMessage.SetValue("selectedState", GetItemStateByPrizeType(multiplier.type));
            roundMessage.SetValue(PicksLeft, _picksLeft);

            _picksLeft += picksNumber;

            roundMessage.SetValue(PickMore, _picksLeft);
            if (picksNumber > 0)
            {
                _round.FindById("picks_left_anim").PostStateMachineEvent("active");
            }
            // The board lights only when this pick won more than zero.
            var selectedBoardState = currentWin > 0 ? "active" : "default";
            roundMessage.SetValue("selectedBoardState", selectedBoardState);
            if (_wonJackpot)
            {
                _round.FindById("title_txt").PostStateMachineEvent("fade");
                _jpBoard.PostStateMachineEvent("active");
            }
            return roundMessage;
        }

        /// <summary>
        /// This is an iterator, so its body, including the field updates, queue stop and completion
        /// event, runs only as the engine enumerates it.
        /// </summary>
        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(
            BonusLevelResponse<BonusHalloweenResponse> response, int localSelection)
        {
            yield return GetMainRoundMessage(response);

            if (BonusGameState == BonusState.Finished)
            {
                StopMessagesQueue(true);
                ClearMessagesQuery();
                yield return GetFinalMessage(response);
                var finishMessage = GetFinishMessage(response);
                yield return new NextRoundMessage(MiniGameEngine.LastRoundIndex, finishMessage);
                // The completion event fires only once the consumer moves past the finish round.
                base.SendProgressiveCompletedEvent();
            }
            // The idle queue is cleared after any pick, so the hats stop idling once play begins.
            _idleStateAnimator.Clear();
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse<BonusHalloweenResponse> bonusMessage)
        {
            _isRestore = true;
            var roundMessage = new RoundMessage(MessageResult.Initialization)
            {
                Result = MessageResult.RestoreBonus
            };
            // Missing additional values become empty lists. Entry i of the indexes is paired with
            // entry i of the prize ids.
            var selectedIndexes = bonusMessage.GetAdditionalValueList<int>("USER_CHOISE_IN_NEW_LEWEL") ?? new List<int>();
            var selectedValues = bonusMessage.GetAdditionalValueList<int>("RESTORE_ICONS") ?? new List<int>();
            var pickedInexes = new List<int>();
            var pickedStates = new List<string>();
            var pickedValues = new List<string>();
            var currentWin = 0.0;
            for (var i = 0; i < selectedIndexes.Count; i++)
            {
                var selectedIndex = selectedIndexes[i];
                // A repeated index keeps only its first occurrence.
                if (pickedInexes.Contains(selectedIndex))
                {
                    continue;
                }
                var response = bonusMessage.bonusPrizeMessages.
                    Single(x => x.id == selectedValues[i]);
                // BigWin contributes no coins and only sets the jackpot flag, so its value text
                // comes from a win of 0.
                var win = 0.0;
                switch (response.type)
                {
                    case BonusPrizeType.Coins:
                        win = response.CoinsPrize * _betValue;
                        currentWin += response.CoinsPrize * _betValue;
                        break;
                    case BonusPrizeType.AdditionalPicks:
                        win = response.Multiplier * _betValue;
                        currentWin += response.Multiplier * _betValue;
                        break;
                    case BonusPrizeType.BigWin:
                        _wonJackpot = true;
                        break;
                        
                }
                pickedInexes.Add(selectedIndex);
                pickedValues.Add(FormatWinValue(win));
                pickedStates.Add(GetItemStateByPrizeType(response.type));
            }
            for (var i = 0; i < selectedValues.Count; i++)
            {
                _notSelectedItems.Remove(selectedIndexes[i]);
            }
            roundMessage.SetValue("selectedStates", pickedStates);
            roundMessage.SetValue("selectedIndexes", pickedInexes);
            roundMessage.SetValue("selectedValues", pickedValues);
            SetMessageValues(roundMessage, _notSelectedItems, _betValue);
            roundMessage.SelectionArgs = new SelectionEventArgs(selectedIndexes);
            _picksLeft = bonusMessage.bonusMaxLevel;
            _currentWin = currentWin;
            SetCurrentAmount(roundMessage, currentWin);
            RestoreMessages.Add(roundMessage);
            var openAllValuesMessage = new RoundMessage(MessageResult.Initialization)
            {
                Result = MessageResult.OpenBonus
            };
            SetMessageValues(openAllValuesMessage, _notSelectedItems, _betValue);
            // The returned round opens at index 0 without the start animation and lists the items
            // still hidden.
            return new NextRoundMessage(0, openAllValuesMessage)
                {
                    PlayStartAnimation = false
                };

        }

        private void SetMessageValues(IRoundMessage message, IEnumerable indexes, double userBet)
        {
            SetCurrentAmount(message, _currentWin);
            SetJackpotAmount(message, JackpotMultiplier * userBet);
            message.SetValue("notSelectedIndexes", indexes);
            message.SetValue(PicksLeft, _picksLeft);
            // Picks is always set to 10 here.
            message.Picks = 10;
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse<BonusHalloweenResponse> bonusMessage)
        {
            // At start, all 15 indexes are listed as not selected.
            SetMessageValues(initMessage,
                             Enumerable.Range(0, ItemsCount).ToList(), _betValue);
            base.InitializeStartMessage(initMessage, bonusMessage);
        }

        private IMessageCore GetFinalMessage(BonusLevelResponse<BonusHalloweenResponse> response)
        {
            // First throws if an icon id has no matching prize.
            var responses = response.icons
                .Select(id => GetByIdMessage(id, response.bonusPrizeMessages))
                .ToList();
            var finalMessage = new RoundMessage(MessageResult.BonusGameEnded);
            finalMessage.SetValue("notSelectedIndexes", _notSelectedItems);
            finalMessage.SetValue("notSelectedValues", responses.Select(x => GetWinValueByType(x)));
            // States follow the order of response.icons and get a "_dim" suffix, for example
            // "multi_dim".
            finalMessage.SetValue("notSelectedStates", responses.Select(x => GetItemStateByPrizeType(x.type) + "_dim"));
            return finalMessage;
        }

        protected override IRoundMessage GetFinishMessage(BonusLevelResponse<BonusHalloweenResponse> response, string formula = null)
        {
            var finishMessage = base.GetFinishMessage(response, formula);

            // With the jackpot, TotalWinResult becomes the jackpot amount as a number, and
            // JPWinResult shows the rest of response.amount. For example, total bet 40 and amount
            // 5200 give 4000 and "+" followed by 1200 formatted.
            if (_wonJackpot)
            {
                finishMessage.SetValue(WinState, "jackpot");
                finishMessage.SetValue("TotalWinResult", JackpotMultiplier * _betValue);
                var jpWon = response.amount - JackpotMultiplier * _betValue;
                finishMessage.SetValue("JPWinResult", "+" + jpWon.ToCommaSeparatedStringWithFractional());
            }
            else
            {
                finishMessage.SetValue(WinState, "default");
                // Without the jackpot, response.amount replaces the base's formatted totalWin, and
                // JPWinResult is empty.
                finishMessage.SetValue("TotalWinResult", response.amount);
                finishMessage.SetValue("JPWinResult", string.Empty);
            }

            return finishMessage;
        }

        private void SetJackpotAmount(IRoundMessage message, double amount)
        {
            message.SetValue(MainJackpotAmount, amount.ToCommaSeparatedStringWithFractional());
        }

        private void SetCurrentAmount(IRoundMessage message, double amount)
        {
            message.SetValue(CurrentWinAmount, amount.ToCommaSeparatedStringWithFractional());
        }

        private BonusHalloweenResponse GetByIdMessage(long id, IEnumerable<BonusHalloweenResponse> prizes)
        {
            return prizes.First(x => x.id == id);
        }

        private string FormatWinValue(double win)
        {
            // The cast to long drops the fraction before shortening; for example, 199.9 becomes
            // 199.
            return ((long)win).ToShortenedString(
                precision: 3, decimals: 1, format: "#.#", rounding: Slots.Common.Utils.TypeExtensions.RoundingMode.BankersRounding);
        }

        private string GetItemStateByPrizeType(BonusPrizeType prizeType)
        {
            // Coins map to "multi" and BigWin to "jackpot"; every other type, AdditionalPicks
            // included, maps to "picks".
            switch (prizeType)
            {
                case BonusPrizeType.Coins: return "multi";
                case BonusPrizeType.BigWin: return "jackpot";
            }
            return "picks";
        }

        private string GetWinValueByType(BonusHalloweenResponse responce)
        {
            switch (responce.type)
            {
                case BonusPrizeType.Coins:
                    return FormatWinValue(responce.CoinsPrize * _betValue);
                case BonusPrizeType.AdditionalPicks:
                    return FormatWinValue(responce.Multiplier * _betValue);
            }
            // BigWin and any other type show no value.
            return string.Empty;
        }
    }
}
