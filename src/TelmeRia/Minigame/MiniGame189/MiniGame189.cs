/*
 * Runs a three-item pick bonus in which one pick ends the game. When the server responds, the
 * picked icon value is read, recorded and turned into a round message. Non-jackpot values get a
 * counter animation from the average bet up to the average bet times the value. When the base
 * class reports the bonus complete, the idle timer and message queue are stopped and cleared. A
 * full-reveal message for the unpicked items follows, then a finish popup. The average bet and
 * jackpot come from the start message and are reused for the totals and the finish text.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Slot.SlotCommon.Slot189;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;

namespace TelmeRia.Minigame.MiniGame189
{
    public class MiniGame189 :
        MiniGamePluginWithIdleTimer<BonusLevelResponse, Slot189Config>
    {
        /// <summary>
        /// Number of pickable items passed to the base class.
        /// </summary>
        private const int ItemsCount = 3;
        /// <summary>
        /// The finish popup is shown at this index after a normal win and at the jackpot index
        /// after a jackpot pick.
        /// </summary>
        private const int WinPopupIndex = 1;
        private const int JackpotWinPopupIndex = 2;
        /// <summary>
        /// Set in InitializeStartMessage and used both as the multiplier base for wins and as the
        /// counter's starting value.
        /// </summary>
        private double _averageBet;
        private double _selectedValue;
        private double _jackpot;
        private readonly List<int> _selectedItems = new List<int>();

        public MiniGame189(IGameService gameService, MinigameStartParams startParams, SlotsGame game) : base(
            startParams.SubGameId,
            gameService,
            startParams, ItemsCount, game)
        {
        }

        protected override int IdleAnimationMinInterval => CustomConfig.Progressive.BonusIdleAnimationMinInterval;

        protected override int IdleAnimationMaxInterval => CustomConfig.Progressive.BonusIdleAnimationMaxInterval;

        /// <summary>
        /// Each response yields one round message, plus the reveal and finish messages once the
        /// bonus is complete.
        /// </summary>
        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {        
            var userSelection = response.userSelection;
            // With several icons the picked slot is used, otherwise the single icon; for example
            // icons [5, 0, 10] with selection 2 gives 10.
            _selectedValue = response.icons.Count > 1 ? response.icons[userSelection] : response.icons[0];

            var isJackpot = IsJackpot(_selectedValue);
            // The pick is moved between the selected and not-selected lists so the final reveal
            // shows only the other items.
            _selectedItems.Add(userSelection);
            _notSelectedItems.Remove(userSelection);
            
            var roundMessage = new RoundMessage(MessageResult.BonusLevel);
            roundMessage.SetValue("selectedIndex", userSelection);
            roundMessage.SetValue("selectedValue", _selectedValue);
            roundMessage.SetValue("selectedState", isJackpot ? "win_jp" : "win");
            // A jackpot pick gets a zero-length action instead of a win counter.
            roundMessage.DynamicActions.Add("winAnimation",
                isJackpot ? (AbstractAction) new EmptyIntervalAction(0) : GetWinAnimation(_averageBet * _selectedValue));

            yield return roundMessage;

            // Checked after the round message is yielded, so the pick is shown before the end
            // sequence starts.
            if (BonusGameState == BonusState.Complete)
            {
                // Timer and queue are stopped and pending messages cleared before the reveal and
                // finish messages, so idle animations and queued messages do not run over them.
                StopTimer();
                StopMessagesQueue(true);
                ClearMessagesQuery();

                SendProgressiveCompletedEvent();
                yield return GetFinalMessage(response);
                var finishMessage = GetFinishMessage(response);
                yield return new NextRoundMessage(isJackpot ? JackpotWinPopupIndex : WinPopupIndex, finishMessage);
            }
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            return null;
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
        {
            base.InitializeStartMessage(initMessage, bonusMessage);
            // Cached here because later responses and the finish message need them.
            _averageBet = bonusMessage.averageBet;
            _jackpot = bonusMessage.amount;
            initMessage.SetValue("averageBet", _averageBet.ToCommaSeparatedString());
            initMessage.SetValue("jackpot", _jackpot.ToCommaSeparatedString());
            // One pick per round.
            initMessage.Picks = 1;
        }

        private IMessageCore GetFinalMessage(BonusLevelResponse response)
        {
            var roundMessage = new RoundMessage(MessageResult.FullReveal);
            // Icons at indexes the player did not pick, paired with _notSelectedItems as indexes.
            var items = response.icons.Where((value, index) => !_selectedItems.Contains(index));
            roundMessage.SetValue("notSelectedIndexes", _notSelectedItems);
            roundMessage.SetValue("notSelectedValues", items);
            roundMessage.SetValue("notSelectedStates", items.Select(x => IsJackpot(x) ? "dim_jp" : "dim"));
            return roundMessage;
        }

        private bool IsJackpot(double value)
        {
            // A value of (near) zero marks a jackpot icon; for example 0 is a jackpot and 2.5 is a
            // normal win.
            return System.Math.Abs(value) < 0.00001f;
        }

        protected override IRoundMessage GetFinishMessage(BonusLevelResponse response, string formula = null)
        {
            var roundMessage = base.GetFinishMessage(response, formula);
            // Total win is average bet times picked value, e.g. 1000 × 3 = 3000; a jackpot pick
            // with value 0 gives 0.
            roundMessage.SetValue("TotalWinResult", (_averageBet * _selectedValue).ToCommaSeparatedString());
            roundMessage.SetValue("jackpot", _jackpot.ToCommaSeparatedString());
            return roundMessage;
        }

        private AbstractIntervalAction GetWinAnimation(double win)
        {
            var totalWinTxt = MiniGameEngine.CurrentRound.Scene.FindById<BitmapTextNode>("energy_win");
            // Counts linearly from the average bet up to the win over the configured counting
            // time.
            var totalWinCounter = new InterpolateIntervalAction<double>().
                WithParameters((float) CustomConfig.Progressive.BonusWinCountingTime, _averageBet, win,
                    MathHelper.LinearInterpolation);
            totalWinCounter.ValueChange += x => { totalWinTxt.TextRenderer.Text = System.Math.Round(x).ToCommaSeparatedString(); };
            // On completion the exact win replaces the last rounded intermediate value.
            totalWinCounter.Done += () => { totalWinTxt.TextRenderer.Text = win.ToCommaSeparatedString(); };
            return totalWinCounter;
        }
    }
}
