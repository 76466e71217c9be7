/*
 * Runs a nine-item pick bonus game. The start message publishes picks left, the jackpot and the
 * total win, and caches the average bet and the prize table. Each server response becomes a
 * ValueSelected message whose prize comes from that table. Once the bonus state is Completed, the
 * game also reveals the unpicked items dimmed and moves to the Win or WinJackpot round. A restore
 * rebuilds the picked and won items from the response's additional values. All prize lookups
 * depend on the table that InitializeStartMessage fills, so it must run first.
 */
using System.Collections.Generic;
using System.Linq;

using TelmeRia.Slot.SlotCommon.Slot223;

using Monosyne.Ext;

using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;

using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using Slots.Common.Utils;

namespace TelmeRia.Minigame.MiniGame223
{
    public class MiniGame223 : MiniGamePluginWithIdleTimer<MiniGame223BonusLevelResponse, Slot223Config>
    {
        /// <summary>
        /// Multiplier applied to each prize's coinsPrize to get its displayed value; set from the
        /// start response.
        /// </summary>
        private double _averageBet;
        /// <summary>
        /// Sticky flag: once any resolved prize is a GrandJackpot it stays true and selects the
        /// WinJackpot round at the end.
        /// </summary>
        private bool _isJackpotWin;
        /// <summary>
        /// Indices already picked; GetFinalMessage skips these when listing the unpicked items.
        /// </summary>
        private readonly List<int> _selectedItems = new List<int>();
        /// <summary>
        /// Prize table searched by id; every prize lookup in this class reads from it.
        /// </summary>
        private readonly List<MiniGame223BonusPrizeMessage> _bonusPrizeMessages = new List<MiniGame223BonusPrizeMessage>();

        protected override int IdleAnimationMinInterval => CustomConfig.BonusGame.IdleAnimationMinInterval;
        protected override int IdleAnimationMaxInterval => CustomConfig.BonusGame.IdleAnimationMaxInterval;

        /// <summary>
        /// Passed to the base class as the number of pickable items.
        /// </summary>
        private const int ItemsCount = 9;

        private const string PicksLeftName = "picksLeft";
        private const string JackpotName = "jackpot";
        
        public MiniGame223(IGameService gameService, MinigameStartParams startParams, Slots.Common.SlotsGame game) : base(223, gameService, startParams, ItemsCount, game)
        {
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, MiniGame223BonusLevelResponse response)
        {
            base.InitializeStartMessage(initMessage, response);
            // Picks left is max level minus current level, e.g. 5 − 2 gives 3.
            initMessage.Picks = response.bonusMaxLevel - (int)response.bonusLevel;

            initMessage.SetValue(PicksLeftName, response.bonusMaxLevel - response.bonusLevel);
            initMessage.SetValue(JackpotName, response.levelAmount.ToCommaSeparatedString());
            initMessage.SetValue("totalWin", response.amount);

            _averageBet = response.averageBet;
            
            // Must happen before any GetPrize call, which fails if the id is absent.
            _bonusPrizeMessages.AddRange(response.bonusPrizeMessages);
        }

        protected override INextRoundMessage CreateRestoreMessages(MiniGame223BonusLevelResponse bonusMessage)
        {
            var initRound = new RoundMessage(MessageResult.InitBonusLevel);
            InitializeStartMessage(initRound, bonusMessage);

            var updateRound = new RoundMessage(MessageResult.SelectionComplete);

            // A missing key yields an empty list, so the loops below simply do nothing.
            var selectedIndexes = bonusMessage.GetAdditionalValueList<int>("USER_CHOISE_IN_NEW_LEWEL") ?? new List<int>();

            // These entries are used as prize ids, not as item indices.
            var wonIndexes = bonusMessage.GetAdditionalValueList<int>("RESTORE_ICONS") ?? new List<int>();

            var selectedStates = new List<string>();
            var selectedValues = new List<string>();
            for (var i = 0; i < selectedIndexes.Count; i++)
            {
                var index = selectedIndexes[i];
                // Both collections are updated so the final reveal treats restored picks as
                // already chosen.
                _selectedItems.Add(index);
                _notSelectedItems.Remove(index);
            }

            for (var i = 0; i < wonIndexes.Count; i++)
            {
                var prize = GetPrize(wonIndexes[i]);
                _isJackpotWin |= IsJackpot(prize);
                selectedStates.Add(GetPrizeState(prize, "win"));
                selectedValues.Add(GetPrizeValue(prize));
            }

            updateRound.Picks = bonusMessage.bonusMaxLevel - (int)bonusMessage.bonusLevel;
            updateRound.SetValue(PicksLeftName, bonusMessage.bonusMaxLevel - (int)bonusMessage.bonusLevel);
            updateRound.SetValue("totalWin", bonusMessage.amount.ToCommaSeparatedString());
            updateRound.SetValue(JackpotName, bonusMessage.levelAmount.ToCommaSeparatedString());

            updateRound.SetValue("selectedIndexes", selectedIndexes);
            updateRound.SetValue("selectedStates", selectedStates);
            updateRound.SetValue("selectedValues", selectedValues);

            // Selection args carry the restored indices so the view can mark them picked.
            updateRound.SelectionArgs = new SelectionEventArgs(selectedIndexes);
            RestoreMessages.Add(updateRound);

            // Restore enters the bonus round without replaying its start animation; the update
            // message is replayed from RestoreMessages.
            return new NextRoundMessage(Rounds.Bonus, initRound) {PlayStartAnimation = false};
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(MiniGame223BonusLevelResponse response, int localSelection)
        {
            _selectedItems.Add(response.userSelection);
            _notSelectedItems.Remove(response.userSelection);
            var selectionMessage = new RoundMessage(MessageResult.ValueSelected);
            selectionMessage.SetValue("selectedIndex", response.userSelection);
            selectionMessage.SetValue(PicksLeftName, response.bonusMaxLevel - response.bonusLevel);

            // The prize id is taken from the response's levelAmount cast to int.
            var prize = GetPrize((int)response.levelAmount);

            _isJackpotWin |= IsJackpot(prize);
            selectionMessage.SetValue("selectedState", GetPrizeState(prize, "win"));
            selectionMessage.SetValue("selectedValue", GetPrizeValue(prize));
            selectionMessage.SetValue("totalWin", response.amount.ToCommaSeparatedString());
            // Iterator method: the code after this yield runs only when the caller asks for the
            // next message.
            yield return selectionMessage;

            if (BonusGameState == BonusState.Completed)
            {
                // On completion the timer and message queue are stopped and queued messages
                // cleared before the reveal and finish messages are emitted.
                StopTimer();

                StopMessagesQueue(true);

                ClearMessagesQuery();

                yield return GetFinalMessage(response);

                var finishMessage = GetFinishMessage(response);

                yield return new NextRoundMessage(_isJackpotWin ? Rounds.WinJackpot : Rounds.Win, finishMessage);

                // Runs only after the consumer pulls the round-change message, because of lazy
                // iteration.
                SendProgressiveCompletedEvent();
            }

        }

        private IMessageCore GetFinalMessage(Slots.Common.API.Model.Machine.BonusLevelResponse response)
        {
            var notSelectedStates = new List<string>();
            var notSelectedValues = new List<string>();
            // Each entry of response.values is a prize id at that item index; states and values
            // are collected in ascending index order.
            for (var i = 0; i < response.values.Count; i++)
            {
                if (_selectedItems.Contains(i))
                    continue;

                var prize = GetPrize(response.values[i]);
                notSelectedStates.Add(GetPrizeState(prize, "dim"));
                notSelectedValues.Add(GetPrizeValue(prize));
            }

            var finalMessage = new RoundMessage(MessageResult.ShowNotSelected);
            finalMessage.SetValue("notSelectedIndexes", _notSelectedItems);
            finalMessage.SetValue("notSelectedStates", notSelectedStates);
            finalMessage.SetValue("notSelectedValues", notSelectedValues);

            return finalMessage;
        }

        private bool IsJackpot(MiniGame223BonusPrizeMessage prize)
        {
            return prize.type == BonusPrizeType.GrandJackpot;
        }

        private MiniGame223BonusPrizeMessage GetPrize(int id)
        {
            // First throws InvalidOperationException when no prize has this id.
            return _bonusPrizeMessages.First(x => x.id == id);
        }

        private string GetPrizeValue(MiniGame223BonusPrizeMessage prize)
        {
            // Example: coinsPrize 20 with average bet 1.5 gives 30, then shortened with half-down
            // rounding.
            return (prize.coinsPrize * _averageBet).ToShortenedString(rounding: Slots.Common.Utils.TypeExtensions.RoundingMode.HalfDown);
        }

        private string GetPrizeState(MiniGame223BonusPrizeMessage prize, string state)
        {
            // Without a configured token for the prize id, the state falls back to "_coins", e.g.
            // "win_coins" or "dim_coins".
            if (!CustomConfig.BonusGame.QuestWinIconsStates.TryGetValue(prize.id, out var stateToken))
                return $"{state}_coins";

            return $"{state}{stateToken}";
        }

        /// <summary>
        /// Round indices passed to NextRoundMessage: the bonus itself, a normal win and a jackpot
        /// win.
        /// </summary>
        private static class Rounds
        {
            public const int Bonus = 0;
            public const int Win = 1;
            public const int WinJackpot = 2;
        }
    }
}
