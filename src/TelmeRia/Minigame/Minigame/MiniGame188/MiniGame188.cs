/*
 * Runs a twelve-tile pick bonus where coin picks raise a multiplier and a collect pick ends the
 * round, tracking a banana counter that drives a monkey king animation. The board starts from
 * InitializeStartMessage or, on resume, CreateRestoreMessages; either one must run before
 * ConvertResponseToMessage, because both fill the list of unpicked tiles that later picks remove
 * from. ConvertResponseToMessage turns each server response into UI messages. On a collect pick it
 * also reveals every unpicked tile through GetFinishMessage and then sends the final formula
 * message. The banana count read from the response is cached so that only changes trigger the
 * animation and event.
 */
using TelmeRia.Minigame.Minigame.MiniGame182;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Slot.Events.TopPanelEvents;
using TelmeRia.Slot.SlotCommon.Slot188;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne.Ext;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using Slots.Common.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Minigame.Minigame.MiniGame188
{
    public class MiniGame188 : MiniGamePluginV3<BonusLevelResponse<Slot188BonusPrizeMessage>>
    {
        private const int PicksCount = 12;
        private const int CollectItems = 2;
        /// <summary>
        /// Banana count at or above this turns the final WinState into "bingo".
        /// </summary>
        private const int KingStateMax = 5;
        /// <summary>
        /// Upper bound for the "NextMultiplier" value shown to the player.
        /// </summary>
        private const int MaxMultiplier = 7;

        private const string DimCoins = "dim_coins";
        private const string DimCollect = "dim_collect";

        private const string KingIndexId = "KingIndex";
        private const string ActivatedList = "ActivatedList";
        private const string MultiplierIndex = "MultiplierIndex";

        private const BonusPrizeType BananaPrizeType = BonusPrizeType.Monkey;
        private const BonusPrizeType CoinsPrizeType = BonusPrizeType.Coins;

        private readonly Random _random = new Random();

        /// <summary>
        /// Last banana count seen, compared with each response so that the king animates only when
        /// the count changes.
        /// </summary>
        private int _kingState;
        /// <summary>
        /// Tile indexes 0..11 not yet picked, shared with GetFinishMessage, which reveals exactly
        /// these tiles.
        /// </summary>
        private List<int> _notSelectedIndexes;

        public MiniGame188(IGameService gameService, MinigameStartParams startParams, SlotsGame game, int subGameId = 188)
            : base(subGameId, gameService, startParams, game)
        {
        }

        public override void Start()
        {
            base.Start();
            // The top panel stays hidden for the bonus and is shown again in Stop.
            EventAggregator.SendMessageAsync(new TopPanelVisible(false));
        }

        public override void Stop()
        {
            base.Stop();
            EventAggregator.SendMessageAsync(new TopPanelVisible(true));
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse<Slot188BonusPrizeMessage> response)
        {
            base.InitializeStartMessage(initMessage, response);

            _kingState = GetBananaCount(response);
            _notSelectedIndexes = Enumerable.Range(0, PicksCount).ToList();

            initMessage.SetValue(KingIndexId, _kingState);
            initMessage.SetValue(MultiplierIndex, 0);
            initMessage.Picks = PicksCount;
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse<Slot188BonusPrizeMessage> response)
        {
            var selected = new RoundMessage(MessageResult.RestorePick);

            // Pick order and icon ids are parallel lists, so selectedIcons must be at least as
            // long as selectedOrder.
            var selectedOrder = response.GetAdditionalValueList<int>("USER_CHOISE_IN_NEW_LEWEL")
                             ?? new List<int>();

            var selectedIcons = response.GetAdditionalValueList<int>("RESTORE_ICONS")
                             ?? new List<int>();

            var selectedIndexes = new List<int>();
            var selectedPrizes = new List<string>();

            for (int i = 0; i < selectedOrder.Count; i++)
            {
                var index = selectedOrder[i];

                // A tile repeated in the order is counted once.
                if (selectedIndexes.Contains(index))
                    continue;

                var prize = GetPrize(response, selectedIcons[i]);

                // Only coin picks are put back on the board and counted toward the multiplier.
                if (prize.type != BonusPrizeType.Coins)
                    continue;

                var value = (prize.coinsPrize * response.averageBet).ToShortenedStringEx();

                selectedIndexes.Add(index);
                selectedPrizes.Add(value);
            }

            _notSelectedIndexes = Enumerable.Range(0, PicksCount).Except(selectedIndexes).ToList();

            selected.SetValue("SelectedIndexes", selectedIndexes);
            selected.SetValue("SelectedPrizes", selectedPrizes);
            selected.SetValue(ActivatedList, Enumerable.Range(0, selectedIndexes.Count));
            selected.SelectionArgs = new SelectionEventArgs(selectedIndexes, -1);
            selected.Picks = _notSelectedIndexes.Count;

            RestoreMessages.Add(selected);

            // Additional messages for board restoring
            _kingState = GetBananaCount(response);

            var finalState = new RoundMessage(MessageResult.RestoreState);
            // The multiplier index equals the number of coin tiles restored; for example, 3
            // restored coins give index 3.
            finalState.SetValue(MultiplierIndex, selectedIndexes.Count);
            finalState.TotalWin = (long)(response.bonusWinSum * response.averageBet);
            finalState.SetValue(KingIndexId, _kingState);

            return new NextRoundMessage(1, finalState);
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse<Slot188BonusPrizeMessage> response, int localSelection)
        {
            _notSelectedIndexes.Remove(localSelection);

            var isCollectPick = BonusGameState == BonusState.Collect;

            var selectedValue = GetCoinsPrize(response, (int)response.levelAmount);
            // Distinct choices minus one is the multiplier index. Three distinct choices give
            // index 2 and next multiplier 3, and eight or more give next multiplier 7, while the
            // index itself keeps growing.
            var totalWinSum = response.userChoices.Distinct().Count() - 1;
            
            var nextMultiplier = totalWinSum < MaxMultiplier ? totalWinSum + 1 : MaxMultiplier;
            var multiplierIndex = totalWinSum;
            
            
            var selected = new RoundMessage(isCollectPick ? MessageResult.CollectItemSelect : MessageResult.CoinsItemSelect)
            {
                SelectionArgs = GetSelectionArgs(response.userSelection),
                TotalWin = (long)(isCollectPick ? response.amount / response.multiplayer : response.amount * response.averageBet),
                Picks = _notSelectedIndexes.Count,
            };

            selected.SetValue(MultiplierIndex, multiplierIndex);
            selected.SetValue("NextMultiplier", nextMultiplier);
            selected.SetValue("CoinsValue", selectedValue.ToShortenedStringEx());
            selected.SetValue("SelectedId", localSelection);

            yield return selected;

            // Since this is an iterator, BananaReceived is sent only after the consumer has taken
            // the animation message.
            if (_kingState != GetBananaCount(response))
            {
                _kingState = GetBananaCount(response);
                yield return GetMonkeyKingAnimation(_kingState);
                
                EventAggregator.SendMessage(new Slot188Events.BananaReceived(_kingState));
            }

            // A coin pick ends after the pick and any animation; only a collect pick finishes the
            // game.
            if (!isCollectPick)
                yield break;

            // This first reveals the unpicked tiles. The final summary goes out afterwards at the
            // last round index.
            yield return GetFinishMessage(response);

            var finish = GetFinishMessage(response, GetFormula(response));
            finish.SetValue("TotalWinResult", response.totalWin.ToCommaSeparatedString());
            finish.SetValue("WinState", _kingState < KingStateMax ? "default" : "bingo");

            yield return new NextRoundMessage(MiniGameEngine.LastRoundIndex, finish);
        }

        #region Helper Functions

        private Slot188BonusPrizeMessage GetPrize(BonusLevelResponse<Slot188BonusPrizeMessage> response, int id)
        {
            // Single throws unless exactly one prize has this id.
            return response.bonusPrizeMessages.Single(x => x.id == id);
        }

        private long GetCoinsPrize(BonusLevelResponse<Slot188BonusPrizeMessage> response, int id)
        {
            return (long)(GetPrize(response, id).coinsPrize * response.averageBet);
        }

        private int GetBananaCount(BonusLevelResponse<Slot188BonusPrizeMessage> response)
        {
            // The count is the progressiveSize of the one Monkey-type prize, and there must be
            // exactly one.
            return response.bonusPrizeMessages.Single(x => x.type == BananaPrizeType).progressiveSize;
        }

        private IMessageCore GetMonkeyKingAnimation(int id)
        {
            var finish = new RoundMessage(MessageResult.Animation);
            finish.SetValue(KingIndexId, id);
            return finish;
        }

        private IMessageCore GetFinishMessage(BonusLevelResponse<Slot188BonusPrizeMessage> response)
        {
            var finish = new RoundMessage(MessageResult.FinishCollectPick);

            var winsText = new List<string>();
            var states = new List<string>();
            // Shuffles the unpicked tiles and marks two of them as collect, or fewer if fewer
            // remain.
            var smallCollect = _notSelectedIndexes.OrderBy(v => _random.Next()).Take(CollectItems).ToList();
            var coins = response.bonusPrizeMessages.Where(x => x.type == CoinsPrizeType).ToList();

            foreach (var inx in _notSelectedIndexes)
            {
                states.Add(smallCollect.Contains(inx) ? DimCollect : DimCoins);
                
                // Each revealed tile gets a random coin value, so the response must hold at least
                // one Coins prize or the indexing throws.
                var prizeId = coins[_random.Next(0, coins.Count)].id;
                var coinsPrize = GetCoinsPrize(response, prizeId);
                winsText.Add(coinsPrize.ToShortenedStringEx());
            }

            // States and values follow the order of _notSelectedIndexes, one entry per unpicked
            // tile.
            finish.States = states;
            finish.AllValues = winsText;
            finish.SetValue(ActivatedList, Enumerable.Range(0, response.userChoices.Count));
            
            return finish;
        }

        private string GetFormula(BonusLevelResponse response)
        {
            // The multiplier is divided back out to get the base. For amount 600 and multiplier 3
            // the text starts "200 X 3 = ", followed by totalWin.
            var baseWin = response.amount / response.multiplayer;
            return baseWin.ToCommaSeparatedString() + " X " + response.multiplayer.ToCommaSeparatedString() + " = " + response.totalWin.ToCommaSeparatedString();
        }

        #endregion Helper Functions
    }

    public class Slot188BonusPrizeMessage : Slot182BonusPrizeMessage
    {
        /// <summary>
        /// Banana count carried on the Monkey-type prize entry.
        /// </summary>
        public int progressiveSize;
        /// <summary>
        /// Coin value per unit of average bet; callers multiply it by averageBet.
        /// </summary>
        public double coinsPrize;
    }
}
