/*
 * Pick bonus over GetItemsCount() items (10), driven by BonusLevelResponse. A fresh start or a
 * restore sets the pick count from bonusMaxLevel and the unselected indexes to 0..9. Each server
 * response removes the chosen index, counts down one pick and yields a round message. When the
 * game finishes, it also yields a reveal of the unpicked values and a finish message with a "base
 * X multiplier = total" formula. Restore folds the picks already made into one queued message. The
 * top panel is hidden between Start and Stop, and the main sound is muted when a round loads after
 * the game has finished.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Events.TopPanelEvents;
using TelmeRia.Minigame.MiniGamePluginV3;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot115
{
    public class MiniGame115 : MiniGamePluginV3<BonusLevelResponse>
    {
        private int _picksTotal;
        /// <summary>
        /// Counts down by one per response, and on restore by the number of icons already revealed.
        /// </summary>
        protected int _picksLeft;
        /// <summary>
        /// Starts at 1. Restore adds each non-negative icon value, so icons 2 and 3 make it 6.
        /// </summary>
        protected double _totalWin;
        /// <summary>
        /// Kept in ascending order, because it starts as a range and only ever has entries removed.
        /// </summary>
        private List<int> _notSelectedIndexes;

        public MiniGame115(Slots.Common.Slot.IGameService gameService, Slots.Common.Machines.MinigameStartParams startParams, SlotsGame game)
            : base(115, gameService, startParams, game)
        {
            _totalWin = 1;
        }

        protected virtual int GetItemsCount()
        {
            return 10;
        }

        protected override string GetConfigFileName()
        {
            return "bonus/config.xml";
        }

        protected virtual object GetFormattedValue(double value)
        {
            return value.ToShortenedString(3, "#,0");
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

        public override void CreateLoadingScreen()
        {
            // no loading
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            // This is an iterator, so these mutations happen only when the caller starts
            // enumerating, not when the method is called.
            _notSelectedIndexes.Remove(response.userSelection);
            _picksLeft--;
            yield return GetNextRoundMessage(response);
            if (BonusGameState == BonusState.Finished)
            {
                yield return GetRoundFinishMessage(response);
                yield return new NextRoundMessage(MiniGameEngine.LastRoundIndex, GetFinishMessage(response));
                // Runs only if the consumer asks for another item after the finish message.
                SendProgressiveCompletedEvent();
            }
        }

        protected override IRoundMessage GetFinishMessage(BonusLevelResponse response, string formula = null)
        {
            IRoundMessage baseMessage = base.GetFinishMessage(response, formula);
            // Example: totalWin 600 with multiplayer 3 gives "200 X 3 = 600", with each number
            // comma-separated.
            string totalWinFormula = string.Format("{0} X {1} = {2}",
                StringFormater.StringSeparatedByCommaFromNumber(response.totalWin / response.multiplayer),
                StringFormater.StringSeparatedByCommaFromNumber(response.multiplayer),
                StringFormater.StringSeparatedByCommaFromNumber(response.totalWin));
            baseMessage.SetValue("totalWin", response.totalWin);
            baseMessage.SetValue("formula", totalWinFormula);

            return baseMessage;
        }

        private void FillRoundInitMessage(IRoundMessage message, BonusLevelResponse response)
        {
            // Values are written at call time, so later changes to the fields are not reflected in
            // this message.
            message.SetValue("winAmount", _totalWin);
            message.SetValue("picksCount", _picksLeft);
        }

        private IRoundMessage GetNextRoundMessage(BonusLevelResponse response)
        {
            var message = new RoundMessage(MessageResult.WinInformation);
            message.SetValue("selectedIndex", response.userSelection);
            message.SetValue("selectedValue", GetFormattedValue(response.levelAmount));
            message.SetValue("selectedState", "win");
            // The coins animate only when this pick paid a positive amount.
            message.SetValue("coinsState", response.levelAmount > 0 ? "anim" : "static");
            message.SetValue("notSelectedIndexes", _notSelectedIndexes);
            message.SetValue("picksCount", _picksLeft);
            // Per-pick messages report the response's multiplier under winAmount, whereas the init
            // and restore messages report _totalWin.
            message.SetValue("winAmount", response.multiplayer);
            message.SetValue("touchableState", true);
            message.SelectionArgs = GetSelectionArgs(response.userSelection);
            return message;
        }

        private IRoundMessage GetRoundFinishMessage(BonusLevelResponse response)
        {
            // Built as DiscWinInfo, then its Result is overwritten by the initializer with
            // WinInformationR2.
            var message = new RoundMessage(MessageResult.DiscWinInfo) { Result = MessageResult.WinInformationR2 };
            var notSelectedValues = new List<string>();
            var notSelectedIndexes = new List<string>();
            if (response.icons != null)
            {
                // Each unselected item index is looked up in response.icons. Because the indexes
                // are ascending, the first one past the end of icons stops the walk, and no values
                // are listed for it or any later index.
                for (int i = 0; i < _notSelectedIndexes.Count; i++)
                {
                    int iconIndex = _notSelectedIndexes[i];
                    if (iconIndex >= response.icons.Count)
                    {
                        // old bad-graphic slot support
                        break;
                    }

                    notSelectedValues.Add("X" + GetFormattedValue(response.icons[iconIndex])?.ToString());
                    // The list named notSelectedIndexes holds one "dim" state per listed value.
                    notSelectedIndexes.Add("dim");
                }
            }

            // The full unselected list is sent even when fewer values were listed.
            message.SetValue("notSelectedIndexes", _notSelectedIndexes);
            message.SetValue("notSelectedValues", notSelectedValues);
            message.SetValue("notSelectedStates", notSelectedIndexes);
            return message;
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            RoundMessage initMessage = new RoundMessage(MessageResult.BonusGameInit);
            // FillRoundInitMessage runs before the subtraction below, so the init message shows
            // the full pick count and _totalWin before any restored icons are added.
            _picksTotal = _picksLeft = bonusMessage.bonusMaxLevel;
            FillRoundInitMessage(initMessage, bonusMessage);
            // Example: bonusMaxLevel 5 with 2 revealed icons leaves 3 picks.
            _picksLeft -= bonusMessage.icons.Count;

            List<int> userSelIndexes = new List<int>();
            List<object> arSelectedValues = new List<object>();
            List<string> arSelectedState = new List<string>();
            foreach (var iconValue in bonusMessage.icons)
            {
                // Negative values are still listed and marked "win", but are not added to the
                // total.
                if (iconValue >= 0)
                    _totalWin += iconValue;
                arSelectedValues.Add(GetFormattedValue(iconValue));
                arSelectedState.Add("win");
            }

            // A userChoices index missing from the range is ignored by Remove. A repeated choice
            // is removed once but still added to userSelIndexes twice.
            _notSelectedIndexes = Enumerable.Range(0, GetItemsCount()).ToList();
            foreach (var userSelIndex in bonusMessage.userChoices)
            {
                _notSelectedIndexes.Remove(userSelIndex);
                userSelIndexes.Add(userSelIndex);
            }

            var miniBonusMessages = new RoundMessage(MessageResult.DiscWinInfo);
            miniBonusMessages.SetValue("selectedIndexes", userSelIndexes);
            miniBonusMessages.SetValue("selectedValues", arSelectedValues);
            miniBonusMessages.SetValue("selectedStates", arSelectedState);
            miniBonusMessages.SetValue("winAmount", _totalWin);
            miniBonusMessages.SetValue("picksCount", _picksLeft);
            miniBonusMessages.SetValue("coinsState", _totalWin > 0 ? "anim" : "static");
            miniBonusMessages.SelectionArgs = new SelectionEventArgs(userSelIndexes);
            // The restored picks are queued in RestoreMessages, while the returned round 0 carries
            // only the init message.
            RestoreMessages.Add(miniBonusMessages);

            return new NextRoundMessage(0, initMessage);
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
        {
            base.InitializeStartMessage(initMessage, bonusMessage);
            // A fresh start leaves _totalWin alone, so a first start reports the constructor's 1
            // as winAmount.
            _picksTotal = _picksLeft = bonusMessage.bonusMaxLevel;
            _notSelectedIndexes = Enumerable.Range(0, GetItemsCount()).ToList();
            FillRoundInitMessage(initMessage, bonusMessage);
        }

        protected override void OnRoundLoaded(object sender, System.EventArgs e)
        {
            base.OnRoundLoaded(sender, e);
            if (BonusGameState == BonusState.Finished)
            {
                // When no "sound_main" node exists, no mute is posted.
                var node = Scene.FindById<AbstractNode>("sound_main");
                if (node == null)
                    return;
                node.PostStateMachineEventAsync("mute");
            }
        }
    }
}
