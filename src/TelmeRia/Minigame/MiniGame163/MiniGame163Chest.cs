/*
 * Runs a five-item chest pick bonus that tracks gems. The start request reads the gems already
 * held from the last spin state. Each pick response moves the chosen index from not-selected to
 * selected, adds its gem value and emits a round message. When the bonus state reaches Win, the
 * timer and queue are stopped and the remaining items are revealed before the finish message.
 * Restore rebuilds the same lists and gem totals from the saved choices, then dims the items not
 * yet picked.
 */
namespace TelmeRia.Minigame.MiniGame163
{
    using TelmeRia.Slot.SlotCommon.Slot163;
    using MinigameEngine.Core.Messaging;
    using MinigameEngine.Infrastructure.Executor.Extensions;
    using MinigameEngine.Infrastructure.Messaging;
    using Slots.Common;
    using Slots.Common.API.Model.Machine;
    using Slots.Common.Machines;
    using Slots.Common.Slot;
    using Slots.Common.Utils;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    public class MiniGame163Chest : MiniGamePluginWithIdleTimer
    {
        /// <summary>
        /// Gems carried in from the slot before the bonus starts; the shown code sets it only in
        /// `StartRequestAsync`.
        /// </summary>
        private int _startGems;
        /// <summary>
        /// Gems gained inside the bonus, reported alone as `TotalGemsWin` at the finish.
        /// </summary>
        private int _winGems;

        private const int ItemsCount = 5;

        private int TotalGems => _startGems + _winGems;

        private readonly List<int> _selectedItems = new List<int>();

        public MiniGame163Chest(IGameService gameService, MinigameStartParams startParams, SlotsGame game)
            : base(163, gameService, startParams, ItemsCount, game)
        {
        }

        protected override string GetConfigFileName()
        {
            // The file depends on the round, so bonusRound 2 loads "bonus/chest/chest2.xml".
            return string.Format("bonus/chest/chest{0}.xml", StartBonusGameMessage.bonusRound);
        }

        protected override async Task<BonusLevelResponse> StartRequestAsync(int bonusId)
        {
            var state = await GetStateAsync();
            // With no saved state, the start gems stay at 0, so the totals count only gems won in
            // the bonus.
            if (state != null)
            {
                _startGems = Slot163RequestHelperComponent.GetGemsCount(state.lastSpinResult);
            }

            return await base.StartRequestAsync(bonusId);
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            var message = new RoundMessage();
            _selectedItems.Add(response.userSelection);
            _notSelectedItems.Remove(response.userSelection);

            var gemValue = response.additionalIcons.GetValueByIndex(response.userSelection);
            // Icons are multiplied by the average bet and made positive, so icon -4 with bet 2.5
            // shows as a win of 10.
            var winValue = Math.Abs(response.icons.GetValueByIndex(response.userSelection) * response.averageBet);
            var formattedWin = FormatWinValue(winValue);

            _winGems += gemValue;

            message.Result = MessageResult.Lose;
            message.SetValue("selectedIndex", response.userSelection);
            message.SetValue("selectedValue", formattedWin);
            // Reads the bonus state as it stands when this response is converted, so the last pick
            // says "win" and earlier picks say "pick_again".
            message.SetValue("selectedState", BonusGameState == BonusState.Win ? "win" : "pick_again");
            message.SetValue("selectedGemValue", gemValue);
            message.SetValue("totalGems", TotalGems);
            yield return message;

            // Because this is an iterator, these steps run only as the caller enumerates.
            // `SendProgressiveCompletedEvent` fires only if enumeration continues past the last
            // yielded message.
            if (BonusGameState == BonusState.Win)
            {
                // Timer and message queue are halted before the reveal and finish messages are
                // yielded, so nothing queued earlier plays over them.
                StopTimer();
                StopMessagesQueue(true);
                ClearMessagesQuery();
                yield return GetFinalMessage(response);
                var finalMessage = GetFinishMessage(response);
                yield return new NextRoundMessage(MiniGameEngine.LastRoundIndex, finalMessage);
                SendProgressiveCompletedEvent();
            }
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            var message = new RoundMessage()
            {
                Result = MessageResult.Restore
            };

            var selectedIndexes = bonusMessage.userChoices.ToList();
            foreach (var selectedIndex in selectedIndexes)
            {
                _selectedItems.Add(selectedIndex);
                _notSelectedItems.Remove(selectedIndex);
            }

            // During restore, every saved additional icon is counted as a won gem.
            _winGems += bonusMessage.additionalIcons.Sum();
            var formattedIcons = GetFormattedIcons(bonusMessage.icons, bonusMessage.averageBet);

            message.SetValue("totalGems", TotalGems);
            message.SetValue("selectedIndexes", selectedIndexes);
            message.SetValue("notSelectedIndexes", _notSelectedItems);
            message.SetValue("selectedValues", formattedIcons);
            message.SetValue("selectedGemValues", bonusMessage.additionalIcons);
            // The saved choices are passed as the selection with -1 as the second argument,
            // matching the other restore paths.
            message.SelectionArgs = new SelectionEventArgs(selectedIndexes, -1);
            RestoreMessages.Add(message);

            var dimMessage = new RoundMessage
            {
                Result = MessageResult.Dim
            };

            SetMessageValues(dimMessage, _notSelectedItems);
            // Restore resumes at round 0 showing the dim state directly, without replaying the
            // start animation.
            return new NextRoundMessage(0, dimMessage)
            {
                PlayStartAnimation = false
            };
        }

        private void SetMessageValues(IRoundMessage message, System.Collections.IEnumerable indexes)
        {
            message.SetValue("totalGems", TotalGems);
            message.SetValue("indexes", indexes);
            // Picks is always the item count, 5, whatever the index list holds.
            message.Picks = ItemsCount;
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
        {
            // The start message lists all indexes 0–4 before the base class fills in the rest.
            SetMessageValues(initMessage, Enumerable.Range(0, ItemsCount).ToList());
            base.InitializeStartMessage(initMessage, bonusMessage);
        }

        private IMessageCore GetFinalMessage(BonusLevelResponse response)
        {
            var icons = GetFormattedIcons(response.icons, response.averageBet);

            var dimMessage = new RoundMessage();
            dimMessage.Result = MessageResult.Opened;
            dimMessage.SetValue("dimItems", _notSelectedItems);
            dimMessage.SetValue("notSelectedIndexes", _notSelectedItems);
            // Passes the response's whole gem and icon lists for the reveal, not just the entries
            // for unpicked items.
            dimMessage.SetValue("notSelectedGemValues", response.additionalIcons);
            dimMessage.SetValue("notSelectedValues", icons);
            return dimMessage;
        }

        private IEnumerable<string> GetFormattedIcons(List<long> icons, double averageBet)
        {
            // Deferred: the formatting runs when the message consumer enumerates the result.
            return icons.Select(x => FormatWinValue(Math.Abs(x * averageBet)));
        }

        private string FormatWinValue(double win)
        {
            return win.ToShortenedString();
        }

        protected override IRoundMessage GetFinishMessage(BonusLevelResponse response, string formula = null)
        {
            var message = base.GetFinishMessage(response, formula);
            message.SetValue("TotalGemsWin", _winGems);
            return message;
        }
    }
}
