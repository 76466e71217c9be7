/*
 * Runs a 13-pick bonus in which each revealed icon raises one of four level counters, or all of
 * them for a wild. Those counters are turned into per-pick messages, a final draw and a win or
 * lose result. GetRoundMessage is the only code that changes the private _levelTable. Live picks
 * from ConvertResponseToMessage and replayed picks from CreateRestoreMessages both pass through
 * it, so a restored game rebuilds the same counters. The counters then supply the Winners and
 * Seconds lists of the draw message and the WinType of the finish message, and the top panel is
 * hidden from Start until Stop.
 */
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Slot.Events.TopPanelEvents;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Minigame
{
    public class MiniGame52 : MiniGamePluginV3.MiniGamePluginV3
    {
        /// <summary>
        /// Holds four counters, one per level, each starting at -1 so the first hit on a level
        /// brings it to 0. A counter above 2 (four or more hits) counts as a winner, and exactly 2
        /// counts as a second.
        /// </summary>
        private readonly List<int> _levelTable;

        public MiniGame52(IGameService gameService, MinigameStartParams startParams, SlotsGame game) : base(52
                        , gameService, startParams, game)
        {
            _levelTable = Enumerable.Repeat(-1, 4).ToList();
        }


        public override void Start()
        {
            base.Start();
            // The panel stays hidden for the whole bonus and is shown again in Stop.
            EventAggregator.SendMessageAsync(new TopPanelVisible(false));
        }

        public override void Stop()
        {
            base.Stop();
            EventAggregator.SendMessageAsync(new TopPanelVisible(true));
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
        {
            base.InitializeStartMessage(initMessage, bonusMessage);
            // Sets the fixed number of picks offered in this bonus.
            initMessage.Picks = 13;

            // With a null response, as in the first-round path of OnUserSelection, AllValues is
            // not set here.
            if (bonusMessage != null)
            {
                initMessage.AllValues = bonusMessage.values.Cast<object>();
            }
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            int forceRestore = 0;

            RoundMessage startMessage = new RoundMessage(MessageResult.OpenBonus);
            InitializeStartMessage(startMessage, bonusMessage);

            // These are parallel lists of past selections and the icon each revealed. Replaying
            // them in order through GetRoundMessage queues restore messages and also rebuilds
            // _levelTable.
            List<int> choises = bonusMessage.GetAdditionalValueList<int>("RESTORE_CHOISES");
            List<int> icons = bonusMessage.GetAdditionalValueList<int>("RESTORE_ICONS");

            if (choises != null && icons != null)
            {
                // The loop follows the choises count, so icons must hold at least as many entries.
                for (int i = 0; i < choises.Count; i++)
                {
                    IRoundMessage msg = GetRoundMessage(icons[i], choises[i]);
                    RestoreMessages.Add(msg);
                }

                // The force-restore flag is 1 only when both lists were present; otherwise the
                // start message goes out with 0 and nothing is replayed.
                forceRestore = 1;
            }

            return new NextRoundMessage(forceRestore, startMessage);
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, 
            int localSelection)
        {
            // The revealed icon arrives in levelAmount: 0 is the wild, and 1 to 4 select counter 0
            // to 3.
            int selectedValue = (int) response.levelAmount;
            // This call comes before the state check, so the counters include the finishing pick,
            // which Winners, Seconds and WinType below depend on. Inside an iterator it runs only
            // when the result is first enumerated.
            IRoundMessage responseMessage = GetRoundMessage(selectedValue, response.userSelection);

            if (BonusGameState != BonusState.Finished)
            {
                yield return responseMessage;
            }
            else
            {
                //additional message. If bonus had been finished in one service request
                StopMessagesQueue(true);
                ClearMessagesQuery();

                // The order is EndBonus, then the last pick, then the draw, then the finish
                // message wrapped for round 2.
                yield return new RoundMessage(MessageResult.EndBonus);

                yield return responseMessage;

                RoundMessage drawMessage = new RoundMessage(MessageResult.DrawBonus);

                drawMessage.SelectedValue = selectedValue;
                // Icon 0 becomes "bottle" and icon n becomes "girl" followed by n - 1, so icon 3
                // gives "girl2".
                drawMessage.AllValues = from i in response.icons select String.Format(i > 0 ? "girl{0}" : "bottle",
                                            i - 1);
                // These are level indices by counter value; for example, counters [3,2,-1,4] give
                // Winners 0 and 3 and Seconds 1.
                drawMessage.SetValue("Winners", Enumerable.Range(0, _levelTable.Count).Where(i => _levelTable[i] > 2)
                                            .Cast<Object>());
                drawMessage.SetValue("Seconds", Enumerable.Range(0, _levelTable.Count).Where(i => _levelTable[i] == 2)
                                            .Cast<Object>());

                yield return drawMessage;

                yield return new NextRoundMessage(2, GetFinishMessage(response));
            }
        }

        protected override IRoundMessage GetFinishMessage(BonusLevelResponse response, string formula = null)
        {
            IRoundMessage finishMessage = base.GetFinishMessage(response, formula);

            // Counts the winning levels; WinType is "win" only with at least two, so counters
            // [3,0,0,1] still give "lose".
            int rows = _levelTable.FindAll((i => i > 2)).Count;

            finishMessage.SetValue("WinType", rows > 1 ? "win" : "lose");

            return finishMessage;
        }

        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            // On the first round base.OnUserSelection is not called. Instead a start message is
            // sent, filled by InitializeStartMessage with a null response, and then sent again
            // wrapped as the next message for round 1.
            if (MiniGameEngine.CurrentRoundIndex == 0)
            {
                RoundMessage specialMessage = new RoundMessage(MessageResult.OpenBonus);

                MiniGameEngine.ProceedMessage(specialMessage, false);
                InitializeStartMessage(specialMessage, null);

                MiniGameEngine.ProceedMessage(new NextRoundMessage(1, specialMessage), false);
            }
            else
            {
                base.OnUserSelection(sender, e);
            }
        }

        /// <summary>
        /// Applies one revealed icon to the counters and builds its message. A wild gets Result
        /// RestoreBonus and SelectedValue -1, since index is selectedValue - 1. For example, with
        /// all counters at -1, value 2 raises counter 1 to 0 and reports CurrentLevel 0, while
        /// value 0 raises every counter and reports the whole table.
        /// </summary>
        IRoundMessage GetRoundMessage(int selectedValue, int selection)
        {
            bool isWild = selectedValue == 0;
            int index = selectedValue - 1;

            if (isWild)
            {
                for (int i = 0; i < _levelTable.Count; i++)
                {
                    _levelTable[i]++;
                }
            }
            else
            {
                _levelTable[index]++;
            }

            RoundMessage responseMessage = new RoundMessage(MessageResult.OpenBonus);

            responseMessage.Result = isWild ? MessageResult.RestoreBonus : MessageResult.OpenBonus;
            responseMessage.SelectedValue = index;
            responseMessage.SelectionArgs = base.GetSelectionArgs(selection);
            responseMessage.SetValue("CurrentLevel", GetLevel(isWild, index));

            return responseMessage;
        }

        /// <summary>
        /// For a wild a copy is returned, so later picks that change _levelTable do not alter the
        /// list already placed in an earlier message.
        /// </summary>
        Object GetLevel(bool multi, int index)
        {
            if (multi)
            {
                return new List<int>(_levelTable);
            }

            return _levelTable[index];
        }
    }
}
