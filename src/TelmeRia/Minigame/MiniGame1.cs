/*
 * Runs a pick-style bonus minigame by turning each server BonusLevelResponse into an ordered set
 * of round messages. The set reveals every value, marks the chosen item as a win or a loss, dims
 * all items, and then moves on to the next round, or to the last round once the bonus is finished.
 * Start and Stop hide and re-show the top panel around the base lifecycle. Restoring a resumed
 * bonus reuses the same sequence and jumps to the stored level.
 */
namespace TelmeRia.Minigame
{
    using TelmeRia.Minigame.MiniGamePluginV3;
    using TelmeRia.Shared.Models;
    using TelmeRia.Slot.Events.TopPanelEvents;
    using MinigameEngine.Core.Messaging;
    using MinigameEngine.Infrastructure.Messaging;
    using Slots.Common;
    using Slots.Common.API.Model.Machine;
    using Slots.Common.Machines;
    using Slots.Common.Slot;
    using System.Collections.Generic;
    using System.Linq;

    public class MiniGame1 : MiniGamePluginV3<BonusLevelResponse>
    {
        /// <summary>
        /// Keys for SetValue: StateId carries the chosen item's state, and WinType carries the
        /// final win label.
        /// </summary>
        private const string SelectedItemStateMsgKey = "StateId";
        private const string WinTypeMsgKey = "WinType";
        private const string DimmedWinStateId = "dimmed_win";
        private const string DimmedLoseStateId = "dimmed_lose";

        public MiniGame1(IGameService gameService, MinigameStartParams startParams, SlotsGame game)
            : base(1, gameService, startParams, game)
        {
        }

        public override void Start()
        {
            // The top panel stays hidden for the whole minigame, and Stop sends the matching
            // TopPanelVisible(true).
            base.Start();
            ((IEventPublisher)this.EventAggregator).SendMessageAsync(new TopPanelVisible(false), null);
        }

        public override void Stop()
        {
            base.Stop();
            ((IEventPublisher)this.EventAggregator).SendMessageAsync(new TopPanelVisible(true), null);
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            RoundMessage roundMessage = new RoundMessage(MessageResult.Win)
            {
                TotalWin = (long)bonusMessage.bonusWinSum,
            };

            int bonusLevel = (int)bonusMessage.bonusLevel;
            // This guard stops GetRoundMessages from enumerating a null or empty icon list.
            // Without icons, only the jump to the stored level is returned.
            if (bonusMessage.icons != null && bonusMessage.icons.Any())
            {
                this.RestoreMessages.AddRange(this.GetRoundMessages(bonusLevel, bonusMessage));
            }

            return new NextRoundMessage(bonusLevel, roundMessage);
        }

        protected override IEnumerable<MinigameEngine.Infrastructure.Messaging.IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            // Uses the engine's current round, while restore uses the response's bonusLevel.
            // localSelection is ignored.
            return this.GetRoundMessages(this.MiniGameEngine.CurrentRoundIndex, response);
        }

        /// <summary>
        /// The iterator yields four messages lazily in a fixed order: reveal, selection, dimmed end
        /// states, and next round.
        /// </summary>
        private IEnumerable<MinigameEngine.Infrastructure.Messaging.IMessageCore> GetRoundMessages(int roundIndex, BonusLevelResponse response)
        {
            List<long> roundValues = response.icons;
            int selectedId = response.userSelection;
            long selectedValue = (long)response.levelAmount;
            long totalWin = (long)response.amount;

            yield return new RoundMessage(MessageResult.Win)
            {
                AllValues = roundValues.Cast<object>(),
            };

            RoundMessage selectMessage = new RoundMessage(MessageResult.Select)
            {
                TotalWin = totalWin,
                SelectionArgs = this.GetSelectionArgs(selectedId),
            };
            // For example, a levelAmount of 150 gives "win" and 0 gives "lose".
            selectMessage.SetValue(SelectedItemStateMsgKey, this.GetItemState(selectedValue, false));
            yield return selectMessage;

            yield return new RoundMessage(MessageResult.EndWin)
            {
                States = roundValues.Select(x => this.GetItemState(x, true)),
            };

            int nextRound = roundIndex + 1;
            RoundMessage finishRoundMessage = new RoundMessage(MessageResult.Win)
            {
                TotalWin = totalWin,
            };

            // A finished bonus skips straight to LastRoundIndex and swaps in the base finish
            // message.
            if (this.BonusGameState == BonusState.Finished)
            {
                nextRound = this.MiniGameEngine.LastRoundIndex;
                finishRoundMessage = (RoundMessage)this.GetFinishMessage(response, null);
                // With LastRoundIndex 3, round 2 and a selected value of 50 give "2_big_win".
                // Round 1 gives "1_win", and a value of 0 on round 2 gives "2_win".
                finishRoundMessage.SetValue(WinTypeMsgKey, $"{roundIndex}_" + (roundIndex == this.MiniGameEngine.LastRoundIndex - 1 && selectedValue > 0 ? "big_win" : "win"));
            }

            yield return new NextRoundMessage(nextRound, finishRoundMessage);
        }

        /// <summary>
        /// Zero and negative values both count as losses.
        /// </summary>
        private string GetItemState(long value, bool isDim)
        {
            return value > 0
                ? (isDim ? DimmedWinStateId : "win")
                : (isDim ? DimmedLoseStateId : "lose");
        }
    }
}
