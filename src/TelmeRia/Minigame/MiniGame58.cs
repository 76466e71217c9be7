/*
 * Runs a multi-level bonus in which each level reveals a row of values. A positive pick wins its
 * own value; any other pick wins the sum of the row's positive values. Live responses and restored
 * sessions both go through GetRoundMessages. That method emits the reveal, optional win or lose
 * highlights, dimmed states, and then either the next level or the finish. While the game runs,
 * the top panel is hidden between Start and Stop.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using ZALVETIA.Common.UI.Extensions;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Slot.Events.TopPanelEvents;

using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;

using Slots.Common;
using Slots.Common.Api.Model.Chests;
using Slots.Common.API.Model.Machine;
using Slots.Common.Events;
using Slots.Common.Machines;
using Slots.Common.Slot;


namespace TelmeRia.Minigame
{
    public class MiniGame58 : MiniGamePluginV3.MiniGamePluginV3
    {
        public MiniGame58(IGameService gameService, MinigameStartParams startParams, SlotsGame game)
            : base(58, gameService, startParams, game)
        {
        }

        public override void Start()
        {
            base.Start();
            this.EventAggregator.SendMessageAsync(new TopPanelVisible(false));
        }

        public override void Stop()
        {
            base.Stop();
            this.EventAggregator.SendMessageAsync(new TopPanelVisible(true));
        }
        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            // The restored round index equals the number of saved icons, one per completed level,
            // or 0 when none are saved.
            var totalValues = bonusMessage.icons?.Count ?? 0;
            var resultRoundMessage = new RoundMessage(MessageResult.StartGame);

            if (bonusMessage.icons != null && bonusMessage.icons.Any())
            {
                var totalWin = 0;
                var selected = 0;
                var allValues = new List<int>();
                var maxCountValues = bonusMessage.icons.Count - 1;

                // Example: icons [5, 0] with a second row of [4, 0, 2] gives 5 after level 0 and
                // 5+6=11 after level 1.
                for (var i = 0; i < maxCountValues + 1; i++)
                {
                    allValues = this.GetRestoredValues(bonusMessage.savedDataByLevels, i);
                    selected = (int)bonusMessage.icons[i];

                    if (selected > 0)
                    {
                        totalWin += selected;
                    }
                    else
                    {
                        totalWin += allValues.Where(x => x > 0).Sum();
                    }

                    // The start message's TotalWin excludes the final level, whose win is shown by
                    // the replayed messages.
                    if (i < maxCountValues)
                    {
                        resultRoundMessage.TotalWin = totalWin;
                    }
                }

                var selectedIndex = bonusMessage.userChoices[maxCountValues];

                // Only the last saved level is replayed, using that level's row, icon and choice.
                this.RestoreMessages.AddRange(this.GetRoundMessages(totalWin, selected, selectedIndex, allValues, maxCountValues, null));
            }

            return new NextRoundMessage(totalValues, resultRoundMessage);
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            var totalWin = (int)response.amount;
            var selected = (int)response.levelAmount;

            return this.GetRoundMessages(totalWin, selected, response.userSelection, response.values, this.MiniGameEngine.CurrentRoundIndex, response);
        }

        protected override IRoundMessage GetFinishMessage(BonusLevelResponse response, string formula = null)
        {
            // Only finish type 2 gets a formula built from the total win, total bet and level
            // amount; other types pass null to the base.
            var finishFormula = response.bonusFinishType == 2
                ? BonusHelper.GetFinishFormula(response.totalWin, response.totalbet, (int)response.levelAmount)
                : null;

            return base.GetFinishMessage(response, finishFormula);
        }

        private IEnumerable<IMessageCore> GetRoundMessages(int totalWin, int selected, int selectedIndex, List<int> values, int roundIndex, BonusLevelResponse response)
        {
            var roundMessage = this.GetRoundMessage(totalWin, 0, selected, selectedIndex);
            roundMessage.AllValues = values.Cast<object>();
            roundMessage.SetValue("State", this.GetState(selected));

            yield return roundMessage;

            // Reveal highlights and dimming are skipped in the round just before LastRoundIndex,
            // which is treated as the winning round.
            if (roundIndex != this.MiniGameEngine.LastRoundIndex - 1)
            {
                if (selected != 0)
                {
                    var resultMessage = new RoundMessage(selected > 0 ? MessageResult.ToShowWinsOnReels : MessageResult.ToShowLosesOnReels)
                        {
                            TotalWin = totalWin
                        };

                    var indexes = new List<int>();
                    var selection = new List<int>();

                    // Only nonzero cells are highlighted; Indexes and States line up one to one.
                    for (var i = 0; i < values.Count; i++)
                    {
                        var value = values[i];

                        if (value != 0)
                        {
                            indexes.Add(i);
                            selection.Add(value);
                        }
                    }

                    resultMessage.SetValue("Indexes", indexes);
                    resultMessage.States = selection.Select(x => this.GetState(x));

                    yield return resultMessage;
                }

                yield return this.GetLastRoundMessage(values);
            }

            var nextRoundIndex = roundIndex + 1;
            IRoundMessage nextMessage = new RoundMessage(MessageResult.StartGame)
                {
                    TotalWin = totalWin
                };

            if (this.BonusGameState == BonusState.BonusFinished)
            {
                nextRoundIndex = this.MiniGameEngine.LastRoundIndex;
                nextMessage = this.GetFinishMessage(response);
                // The win type is "win" only when finishing from the round just before
                // LastRoundIndex.
                nextMessage.SetValue("WinType", roundIndex == this.MiniGameEngine.LastRoundIndex - 1  ? "win" : "lose");
            }
            else
            {
                yield return new RoundMessage(MessageResult.WinBonus);
            }

            yield return new NextRoundMessage(nextRoundIndex, nextMessage);
        }

        private IRoundMessage GetLastRoundMessage(IEnumerable<int> values)
        {
            return new RoundMessage(MessageResult.ToEnableButtons)
                {
                    States = values.Select(x => this.GetState(x, true))
                };
        }

        /// <summary>
        /// Nonzero values map to win_txt when positive and win_all when negative; zero maps to
        /// lose. When isDim is set, the dim_* variants are returned instead.
        /// </summary>
        private string GetState(int value, bool isDim = false)
        {
            var winAllState = "win_all";
            var winState = "win_txt";
            var loseState = "lose";

            if (isDim)
            {
                winAllState = "dim_win";
                winState = "dim_text";
                loseState = "dim_lose";
            }


            if (value != 0)
            {
                return value > 0 ? winState : winAllState;
            }

            return loseState;
        }

        private List<int> GetRestoredValues(object array, int index)
        {
            // Cast<int> unboxes each element, so every element in the inner list must be a boxed
            // int.
            return ((array as IList)[index] as IList).Cast<int>().ToList();
        }
    }
}
