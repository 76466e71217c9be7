/*
 * Runs a pick game on the MiniGamePluginV3 base, loading progressive/config.xml. The instance
 * keeps _notSelectedIndexes, the slots not yet picked, and removes each pick from it during
 * restore and during every click. Every click is classified by the sign of its value: negative,
 * zero or positive. When BonusGameState reaches Collect, the remaining slots are revealed with
 * their values and states, a finish message carrying a win formula is sent, and a
 * progressive-completed event follows. FormatTotalWin is a virtual hook that subclasses can use to
 * reshape win amounts, and PickCount is another.
 */
using TelmeRia.Slot.Events.TopPanelEvents;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using System;
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;

namespace TelmeRia.Minigame
{
    public class MiniGame111 : MiniGamePluginV3.MiniGamePluginV3
    {
        /// <summary>
        /// Slots not yet picked; it starts as 0..PickCount-1 and only shrinks.
        /// </summary>
        private readonly List<int> _notSelectedIndexes;

        /// <summary>
        /// Subclasses may override this; the constructor reads it.
        /// </summary>
        protected virtual int PickCount
        {
            get { return 8; }
        }

        public MiniGame111(IGameService gameService, MinigameStartParams startParams, SlotsGame game,
            int miniGameId = 111)
            : base(miniGameId, gameService, startParams, game)
        {
            // C# dispatches this virtual call to an override even inside the base constructor, so
            // an override must not rely on fields set in the subclass constructor.
            _notSelectedIndexes = Enumerable.Range(0, PickCount).ToList();
        }

        protected override string GetConfigFileName()
        {
            return "progressive/config.xml";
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

        #region Override

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
        {
            base.InitializeStartMessage(initMessage, bonusMessage);
            // Set after the base call, so this value replaces whatever the base wrote.
            initMessage.Picks = PickCount;
            initMessage.SetValue("multiplier", bonusMessage.multiplayer);
            initMessage.SetValue("totalWin", FormatTotalWin(bonusMessage.bonusWinSum));
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            var message = new RoundMessage(MessageResult.RestoreGameBonus);
            // The indexes read here are removed from the remaining slots below and reported as
            // selectedIndexes, so the code treats them as already picked.
            var notSelectedIndexes = bonusMessage.GetAdditionalValueList<int>("USER_CHOISE_IN_NEW_LEWEL");
            var notSelectedValues = bonusMessage.GetAdditionalValueList<int>("RESTORE_ICONS");

            foreach (var notSelectedIndex in notSelectedIndexes)
            {
                _notSelectedIndexes.Remove(notSelectedIndex);
            }

            for (var i = 0; i < notSelectedValues.Count; i++)
            {
                // Values are stored sign-free for display.
                notSelectedValues[i] = Math.Abs(notSelectedValues[i]);
            }

            // The tooltip is "pick" when no slot was taken yet, otherwise "keep".
            message.SetValue("tooltipState", notSelectedIndexes.Count == 0 ? "pick" : "keep");
            message.SetValue("multiplier", bonusMessage.multiplayer);
            // The restored win is multiplied, e.g. bonusWinSum 50 with multiplayer 3 gives 150;
            // the start message does not multiply it.
            message.SetValue("totalWin", FormatTotalWin(bonusMessage.bonusWinSum * bonusMessage.multiplayer));
            message.SetValue("selectedIndexes", notSelectedIndexes);
            message.SetValue("selectedValues", notSelectedValues);
            message.SelectionArgs = new SelectionEventArgs(notSelectedIndexes, -1);
            RestoreMessages.Add(message);

            var bonusStart = new RoundMessage(MessageResult.StartMiniGameBonus)
            {
                Picks = PickCount
            };

            bonusStart.SetValue("multiplier", bonusMessage.multiplayer);
            bonusStart.SetValue("totalWin", FormatTotalWin(bonusMessage.bonusWinSum * bonusMessage.multiplayer));
            return new NextRoundMessage(0, bonusStart);
        }

        /// <summary>
        /// Returns the amount unchanged here; overrides change every win value shown.
        /// </summary>
        protected virtual double FormatTotalWin(double totalWin)
        {
            return totalWin;
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response,
            int localSelection)
        {
            var selection = response.userSelection;
            // A response with a single icon is read at index 0; otherwise the icon at the clicked
            // slot is read.
            var pick = response.icons.Count > 1 ? response.icons[selection] : response.icons[0];

            _notSelectedIndexes.Remove(selection);

            var message = new RoundMessage(MessageResult.GameBonus);
            message.SetValue("selectedIndex", selection);
            message.SetValue("selectedValue", Math.Abs(pick));

            // Negative values give ItemClickWithResult, zero ends the bonus with BonusGameEnd, and
            // positive values give ItemClick.
            if (pick < 0)
            {
                message.Result = MessageResult.ItemClickWithResult;
            }
            else if (pick == 0)
            {
                message.Result = MessageResult.BonusGameEnd;
            }
            else
            {
                message.Result = MessageResult.ItemClick;
            }

            if (BonusGameState == BonusState.Collect)
            {
                var indexes = new List<int>();
                var values = new List<string>();

                for (var i = 0; i < _notSelectedIndexes.Count; i++)
                {
                    var index = _notSelectedIndexes[i];
                    // The remaining slots are revealed after the current pick has already been
                    // removed, so it is not listed again.
                    var value = (int) response.icons[index];

                    // Despite its name, this list collects absolute values and is sent as
                    // notSelectedValues.
                    indexes.Add(Math.Abs(value));

                    var method = message.Result == MessageResult.ItemClick ? "pick" : "pick_restore";

                    // A negative value gives "pick", or "pick_restore" if this click was not an
                    // ItemClick; zero gives "win_all" and positive gives "multi". For example, a
                    // slot holding -2 after a click on 3 yields value 2 with state "pick".
                    values.Add(value < 0 ? method : value == 0 ? "win_all" : "multi");
                }

                message.SetValue("notSelectedIndexes", _notSelectedIndexes);
                message.SetValue("notSelectedValues", indexes);
                message.SetValue("notSelectedStates", values);
            }

            message.SetValue("multiplier", response.multiplayer);
            // At Collect the server total is shown as is; otherwise amount times multiplayer is
            // shown, e.g. 20 × 3 gives 60.
            message.SetValue("totalWin", BonusGameState == BonusState.Collect
                ? response.totalWin
                : FormatTotalWin(response.amount * response.multiplayer));
            message.SelectionArgs = GetSelectionArgs(response.userSelection);

            yield return message;

            if (BonusGameState == BonusState.Collect)
            {
                var finisMsg = GetFinishMessage(response, GetFormula(response));
                // The result is "win" only when the last pick was 0.
                finisMsg.SetValue("resultState", pick == 0 ? "win" : "lose");
                yield return new RoundMessage(MessageResult.ItemsVisible);
                yield return new NextRoundMessage(MiniGameEngine.LastRoundIndex, finisMsg);
                // Sent only after the caller moves past the final round message, since this
                // iterator runs lazily.
                SendProgressiveCompletedEvent();
            }
        }

        private string GetFormula(BonusLevelResponse response)
        {
            // The base amount is recovered by dividing the total by the multiplier, e.g. totalWin
            // 150 with multiplayer 3 reads as 50 X 3 = 150, each number formatted by
            // StringSeparatedByCommaFromNumber.
            return string.Format("{0} X {1} = {2}",
                FormatTotalWin(response.totalWin / response.multiplayer).StringSeparatedByCommaFromNumber(),
                response.multiplayer.StringSeparatedByCommaFromNumber(),
                response.totalWin.StringSeparatedByCommaFromNumber());
        }

        #endregion
    }
}
