/*
 * Runs a multi-round pick game: round 0 waits for a first selection, rounds 1 to 3 give 15 picks,
 * round 4 gives one, and round 5 carries the finish message. Each server response becomes a round
 * message whose result is set by the sign of the picked value. GetLastMessagesForRound then adds
 * the move to the next round, or to round 4 after a negative pick. The pick counter and the win
 * flag are fields shared by the live path and the restore path, so both follow the same round
 * order. The top panel is hidden while the game runs.
 */
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Slot.Events.TopPanelEvents;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using Slots.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Minigame
{
    public class MiniGame48 : MiniGamePluginV3.MiniGamePluginV3
    {
        /// <summary>
        /// Picks left in the current round; each pick decrements it and each round change resets
        /// it.
        /// </summary>
        private int _picks;
        /// <summary>
        /// Sticky flag; once set it stays true and later selects the "win" finish state.
        /// </summary>
        private bool _isWin;

        public MiniGame48(IGameService gameService, MinigameStartParams startParams, SlotsGame game) : base(48, gameService, startParams, game)
        {
        }

        public override void Start()
        {
            base.Start();
            EventAggregator.SendMessageAsync(new TopPanelVisible(false));
        }

        public override void Stop()
        {
            base.Stop();
            EventAggregator.SendMessageAsync(new TopPanelVisible(true));
        }

        /// <summary>
        /// Always starts at round 1 with 15 picks, since round 0 holds no picks.
        /// </summary>
        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
        {
            initMessage.Picks = _picks = GetPickByRound(1);
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            // Icons are the chosen indices and values are per-slot outcomes. When the counts
            // match, values line up with the picks in order; otherwise they are looked up by the
            // chosen index.
            var selections = bonusMessage.icons.Select(x => (int) x).ToList();
            var states = bonusMessage.values;
            var amountCalculateEnabled = selections.Count == states.Count;
            // Starts from the server amount minus what the replayed choices add back, so the loop
            // below rebuilds each intermediate total up to the amount.
            var totalWin = (int) bonusMessage.amount - BonusHelper.GetTotalWinByUserChoices(selections, states);
            var roundIndex = (int) bonusMessage.bonusLevel;
            _picks = GetPickByRound(roundIndex);
            var message = new RoundMessage(MessageResult.TransactionStarted) {TotalWin = totalWin, Picks = _picks};

            for (int i = 0; i < selections.Count; i++)
            {
                var selection = selections[i];
                var value = amountCalculateEnabled ? states[i] : states[selection];
                totalWin += Math.Abs(value);
                // Replays the pick with a decremented counter; its result may close the round, and
                // the follow-up messages are queued right after it.
                var roundMessage = GetRoundMessage(totalWin, --_picks, value, selection, roundIndex, states);
                RestoreMessages.Add(roundMessage);
                var last = GetLastMessagesForRound(roundMessage.Result, totalWin, roundIndex).ToList();

                if (last.Any())
                {
                    RestoreMessages.AddRange(last);
                }
            }

            var round = new NextRoundMessage(roundIndex, message);

            // A restore into round 2 or 3 uses the highlight animation instead of a plain start.
            if (roundIndex == 2 || roundIndex == 3)
            {
                round.RoundMessage.Result = MessageResult.HighLightAnimation;
            }

            return round;
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            // The server's first icon is the picked value; its sign decides the round result.
            var selected = (int)response.icons[0];
            var totalWin = (int) response.amount;
            var message = GetRoundMessage(totalWin, --_picks, selected, response.userSelection, MiniGameEngine.CurrentRoundIndex, response.values);
            
            // A round-ending pick drops any queued messages and stops the queue before the result
            // is sent.
            if (message.Result != MessageResult.GameResult)
            {
                ClearMessagesQuery();
                StopMessagesQueue(true);
            }

            yield return message;

            foreach (var item in GetLastMessagesForRound(message.Result, totalWin, MiniGameEngine.CurrentRoundIndex))
            {
                yield return item;
            }

            // After the last round, a formula from total win, total bet and the last value is
            // attached to a round-5 finish message with the win state.
            if (BonusGameState == BonusState.End)
            {
                var formula = BonusHelper.GetFinishFormula(response.totalWin, response.totalbet, selected);
                var lastRoundMessage = GetFinishMessage(response, formula);
                SetFinishState(lastRoundMessage, _isWin);
                yield return new NextRoundMessage(5, lastRoundMessage);
            }
        }

        protected override IRoundMessage GetRoundMessage(long totalWin, int picks, int selectedValue, int selectionIndex)
        {
            var message = base.GetRoundMessage(totalWin, picks, selectedValue, selectionIndex);

            // Negative values mark a troll pick, and the shown SelectedValue is negated.
            if (selectedValue < 0)
            {
                message.SelectedValue *= -1;
            }

            return message;
        }

        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            // Round 0 has no server step; the first selection only builds the start message and
            // moves the engine to round 1.
            if (MiniGameEngine.CurrentRoundIndex == 0)
            {
                var message = new RoundMessage(MessageResult.TransactionStarted);
                MiniGameEngine.ProceedMessage(message, false);
                InitializeStartMessage(message, null);
                MiniGameEngine.ProceedMessage(new NextRoundMessage(1, message), false);
            }
            else
            {
                base.OnUserSelection(sender, e);
            }
        }

        private IRoundMessage GetRoundMessage(int totalWin, int picks, int selectedValue, int selectionIndex, int roundIndex, IReadOnlyList<int> values)
        {
            var message = GetRoundMessage(totalWin, picks, selectedValue, selectionIndex);
            // Only positive round 1-3 picks give GameResult; any other result also gets the full
            // field values for the reveal.
            message.Result = GetResutlByValue(selectedValue, roundIndex);

            if (message.Result != MessageResult.GameResult)
            {
                SetFinishValues(message, values);
            }

            return message;
        }

        private IEnumerable<IMessageCore> GetLastMessagesForRound(MessageResult lastResult, int totalWin, int currentRoundIndex)
        {
            // Continues only when a round ended or the game is in round 4; a plain GameResult pick
            // yields nothing.
            if (lastResult != MessageResult.All_Sent && lastResult != MessageResult.LastRoundSent && currentRoundIndex != 4)
            {
                yield break;
            }

            // Reads the engine's current round, not the argument, so reaching round 3 marks a win.
            CalculateIsWin(MiniGameEngine.CurrentRoundIndex);

            // Round 4 is final; its finish message comes from ConvertResponseToMessage.
            if (currentRoundIndex == 4)
            {
                yield break;
            }

            var goLast = lastResult == MessageResult.LastRoundSent;

            // A negative pick in round 1 or 2 gets an extra start message before jumping to round
            // 4; in round 3 it does not.
            if (goLast && currentRoundIndex != 3)
            {
                yield return new RoundMessage(MessageResult.TransactionStarted);
            }

            var nextRoundIndex = GetNextRound(currentRoundIndex, goLast);
            _picks = GetPickByRound(nextRoundIndex);
            var message = new RoundMessage(MessageResult.TransactionStarted) {TotalWin = totalWin, Picks = _picks};
            SetFinishRoundAnimation(message, currentRoundIndex, goLast);
            yield return new NextRoundMessage(nextRoundIndex, message);
        }

        private int GetNextRound(int currentRoundIndex, bool goLast)
        {
            if (!goLast)
            {
                return currentRoundIndex + 1;
            }

            return 4;
        }

        /// <summary>
        /// Round 4: value 1 gives LastRoundSent, anything else All_Sent. Other rounds: 0 gives
        /// All_Sent (advance one round), negative gives LastRoundSent (jump to round 4), positive
        /// gives GameResult (keep picking).
        /// </summary>
        private MessageResult GetResutlByValue(int selectedValue, int roundIndex)
        {
            if (roundIndex == 4)
            {
                return selectedValue == 1 ? MessageResult.LastRoundSent : MessageResult.All_Sent;
            }

            return selectedValue == 0 ? MessageResult.All_Sent
                                      : selectedValue <= 0 ? MessageResult.LastRoundSent
                                                           : MessageResult.GameResult;
        }

        private int GetPickByRound(int index)
        {
            // 15 picks for rounds 1 to 3, one pick for round 0, round 4 and others.
            return index > 0 && index < 4 ? 15 : 1;
        }

        private void SetFinishValues(IRoundMessage message, IReadOnlyList<int> values)
        {
            message.AllValues = values.Cast<object>();
            // Each slot is shown dimmed by sign: 0 as "arrow_dim", positive as "dim", negative as
            // "troll_dim".
            message.States = values.Select(x => x == 0 ? "arrow_dim" : x > 0 ? "dim" : "troll_dim");
        }

        private void SetFinishRoundAnimation(IRoundMessage message, int currRound, bool goLast)
        {
            message.SetValue("LiftHide", goLast ? "empty" : "hide");
            message.SetValue("LiftShow", goLast ? "empty" : "show");
            message.SetValue("TrollAnimation", goLast ? "show" : "empty");
            message.SetValue("GoblinHideAnimation", goLast ? "troll" : "disappear");
            message.SetValue("GoblinSecondHideAnimation", goLast ? "troll_down" : "empty");
            message.SetValue("GoblinAppearAnimation", goLast ? "fall" : "appear");
            message.SetValue("ShowNextLevelText", goLast ? "anim4" : "anim1");
            message.SetValue("SelectionText", goLast ? "treasure" : currRound == 2 ? "anim2" : "round");
            var template = "{0}{1}";
            // A normal advance uses the current round; a jump to round 4 uses round+3, except from
            // round 3. Example: a negative pick in round 1 gives "anim4", a zero in round 2 gives
            // "anim2".
            var animationRoundIndex = goLast ? currRound == 3 ? currRound : currRound + 3 : currRound;
            message.SetValue("MoveAnimation", string.Format(template, "anim", animationRoundIndex));
        }

        private void SetFinishState(IRoundMessage message, bool isWin)
        {
            message.SetValue("WinState", isWin ? "win" : "lose");
        }

        private void CalculateIsWin(int currentRoundIndex)
        {
            if (!_isWin)
            {
                _isWin = currentRoundIndex == 3;
            }
        }
    }
}
