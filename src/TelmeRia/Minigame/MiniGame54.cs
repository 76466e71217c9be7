/*
 * Runs a bonus that compares each server response with the values and user choices seen before,
 * finds the entry that just changed, and turns it into ring, prize and animation values.
 * InitializeStartMessage takes the first snapshot, and InitRoundMessage compares against it and
 * updates it on every response. CreateRestoreMessages also goes through InitializeStartMessage, so
 * a restored game compares from the restored state. OnUserSelection sends a one-time start
 * message, then follows the base selection handling with a message carrying the ring ids of the
 * previous response. When the bonus finishes, the round message is preceded by a close message and
 * followed by win and finish messages.
 */
using TelmeRia.Minigame.MiniGamePluginV3;
using MinigameEngine.Infrastructure.Messaging;
using Slots.Common.API.Model.Machine;
using Monosyne.Utils.Shuffle;
using Slots.Common;
using Slots.Common.Machines;
using Slots.Common.Slot;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using MinigameEngine.Core.Messaging;

namespace TelmeRia.Minigame
{
    public class MiniGame54 : MiniGamePluginV3.MiniGamePluginV3
    {
        /// <summary>
        /// These hold the last values and choices seen, which InitRoundMessage uses to detect the
        /// entry that changed in each response.
        /// </summary>
        private List<int> _oldValues;
        private List<int> _oldUserChoices;
        /// <summary>
        /// These are ring ids from the latest response, sent as start positions with the next
        /// selection.
        /// </summary>
        private int _oldSmallRingId;
        private int _oldBigRingId;
        /// <summary>
        /// Stays false until the first selection has sent the StartBonus message.
        /// </summary>
        private bool _isFirstClick;

        public MiniGame54(IGameService gameService, MinigameStartParams startParams, SlotsGame game)
            : base(54, gameService, startParams, game)
        {
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
        {
            base.InitializeStartMessage(initMessage, bonusMessage);

            if (bonusMessage != null)
            {
                _oldValues = new List<int>(bonusMessage.values);
                if (bonusMessage.userChoices != null)
                {
                    _oldUserChoices = new List<int>(bonusMessage.userChoices);
                }
                else
                {
                    // Four zero choices mean nothing has been chosen yet, so the first real choice
                    // shows up as a change.
                    _oldUserChoices = new List<int> { 0, 0, 0, 0 };
                }
                
                initMessage.AllValues = bonusMessage.values.Cast<object>();
            }
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response,
            int localSelection)
        {
            RoundMessage responseMessage = new RoundMessage(MessageResult.OpenBonus);

            if (BonusGameState == BonusState.Finished) //additional messages. If Bonus Finished
            {
                int itemId;

                // Gives the index of the choice equal to 3, or -1 if there is none; the win
                // message's SelectedValue uses the same lookup.
                itemId = response.userChoices.FindIndex(v => v == 3);

                RoundMessage closeBonusMessage =
                    new RoundMessage(MessageResult.OpenBonus)
                    {
                        Result = MessageResult.FinishBonus
                    };

                closeBonusMessage.SetValue("ItemID", itemId);
                yield return closeBonusMessage;
            }

            // Runs for every response, finished or not, so the snapshots stay in step with the
            // server.
            InitRoundMessage(responseMessage, response);
            yield return responseMessage;

            if (BonusGameState == BonusState.Finished) // additional messages
            {
                RoundMessage winMessage = new RoundMessage(MessageResult.OpenBonus) { Result = MessageResult.ShowWin };
                winMessage.SelectedValue = response.userChoices.FindIndex(v => v == 3);
                // The cast truncates amount to a whole number.
                winMessage.TotalWin = (int)response.amount;
                yield return winMessage;

                yield return new NextRoundMessage(MiniGameEngine.LastRoundIndex, GetFinishMessage(response));
            }
        }

        void InitRoundMessage(RoundMessage message, BonusLevelResponse response)
        {
            //Init response message
            if (BonusGameState == BonusState.Finished)
                message.Result = MessageResult.DrawBonus;
            else
                message.Result = MessageResult.RestoreBonus;

            // bonusRound feeds both SmallRingId and PrizeId, while BigRingId comes from
            // multiplayer.
            message.SetValue("SmallRingId", response.bonusRound);
            message.SetValue("BigRingId", response.multiplayer);
            message.SetValue("PrizeId", response.bonusRound);

            // Relies on _oldValues having been set by InitializeStartMessage with a non-null
            // response. The whole list is scanned, so when several values change the last one
            // wins, and with no change PrizeText is 0. For example, old [0,5,0] and new [0,5,7]
            // give 7.
            int prizeIndex = 0;
            for (int i = 0; i < _oldValues.Count; i++)
            {
                if (_oldValues[i] != response.values[i])
                {
                    prizeIndex = response.values[i];
                    _oldValues[i] = response.values[i];
                }
            }

            message.SetValue("PrizeText", prizeIndex);

            int selIndex = 0;
            int selVal = 0;

            // Stops at the first changed choice; if none changed, LadyIndex and AnimId stay 0. For
            // example, old [0,0,0,0] and new [0,2,0,0] give LadyIndex 1 and AnimId 1. The loop
            // follows response.userChoices.Count, so _oldUserChoices must be at least as long.
            for (int i = 0; i < response.userChoices.Count; i++)
            {
                if (_oldUserChoices[i] != response.userChoices[i])
                {
                    selIndex = i;
                    selVal = response.userChoices[i] - 1;
                    _oldUserChoices[i] = response.userChoices[i];
                    break;
                }
            }

            message.SetValue("AnimId", selVal);
            message.SetValue("LadyIndex", selIndex);

            _oldSmallRingId = response.bonusRound;
            _oldBigRingId = response.multiplayer;
        }

        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            RoundMessage closeMessage = new RoundMessage(MessageResult.OpenBonus);

            if (!_isFirstClick)
            {
                _isFirstClick = true;
                RoundMessage strartImage = new RoundMessage(MessageResult.OpenBonus) { Result = MessageResult.StartBonus };

                MiniGameEngine.ProceedMessage(strartImage, false);
            }

            // These values are set before base.OnUserSelection runs, so they are the ring ids from
            // the response before this selection; the message is sent after the base handling.
            closeMessage.SetValue("SmallRingStartId", _oldSmallRingId);
            closeMessage.SetValue("BigRingStartId", _oldBigRingId);

            base.OnUserSelection(sender, e);

            MiniGameEngine.ProceedMessage(closeMessage, false);
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            // The flag is 1 even when there are no choices to replay.
            int forceRestore = 1;

            RoundMessage startMessage = new RoundMessage(MessageResult.OpenBonus);
            InitializeStartMessage(startMessage, bonusMessage);

            List<int> choises = bonusMessage.userChoices;

            if (choises != null)
            {
                for (int i = 0; i < choises.Count; i++)
                {
                    // A zero marks an unchosen slot and is skipped. For example, choices [0,2,0,3]
                    // yield restore messages for index 1 with CurrentState 1 and for index 3 with
                    // CurrentState 2.
                    if (choises[i] != 0)
                    {
                        IRoundMessage msg = GetRestoreMessage(i, choises[i]);
                        RestoreMessages.Add(msg);
                    }
                }
            }

            return new NextRoundMessage(forceRestore, startMessage);
        }

        IRoundMessage GetRestoreMessage(int index, int selection)
        {
            RoundMessage level = new RoundMessage(MessageResult.OpenBonus);

            level.Result = MessageResult.RestoreSelection;
            level.SelectedValue = index;

            level.SetValue("CurrentState", selection - 1);

            return level;
        }
    }
}
