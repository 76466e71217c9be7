/*
 * Runs a 24-cell pick bonus in which each pick reveals coins, extra picks or a multiplier, and the
 * top panel stays hidden for the whole round. The cells picked so far are kept in a list: repeated
 * clicks on them are ignored, and they are skipped in the final reveal. Each server response
 * becomes a short sequence of scene messages: the picked cell, the element it shows, and the
 * updated picks, multiplier or win. Once the bonus state is Closed, every unpicked cell is
 * revealed before the finish messages. Restoring rebuilds the picked cells from additional values
 * stored in the response.
 */
using System.Collections.Generic;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Slot.Events.TopPanelEvents;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne;
using System;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;

namespace TelmeRia.Minigame
{
    public class MiniGame117 : MiniGamePluginV3.MiniGamePluginV3
    {
        /// <summary>
        /// Fixed position sent with every result message under "DefaultPosition".
        /// </summary>
        private readonly Vector2D _defaultParticleObjectPosistion = new Vector2D(-2000, -2000);

        /// <summary>
        /// Cells already picked in this session or restored. It blocks repeated selections and
        /// excludes those cells from the final reveal.
        /// </summary>
        private List<int> _userSelection = new List<int>();

        /// <summary>
        /// Remaining pick counter. It is seeded from bonusMaxLevel at start and resynced from the
        /// server after every pick.
        /// </summary>
        private int _picks = 0;

        public MiniGame117(IGameService gameService, MinigameStartParams startParams, SlotsGame game)
            : base(117, gameService, startParams, game)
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

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
        {
            base.InitializeStartMessage(initMessage, bonusMessage);
            initMessage.SetValue("Multiplier", bonusMessage.multiplayer);
            initMessage.SetValue("UserPicks", bonusMessage.bonusMaxLevel);
            // The board has 24 cells, which is separate from how many picks the user has
            // ("UserPicks").
            initMessage.Picks = 24;
            initMessage.TotalWin = (int)bonusMessage.amount;
            _picks = bonusMessage.bonusMaxLevel;
        }

        private void InitRoundMessage(RoundMessage message, BonusLevelResponse response)
        {
            message.SelectedValue = (int)response.userSelection;
            // levelAmount codes the revealed element: -2 is a multiplier, -1 is extra picks, and
            // any other value is a coin amount.
            switch ((int) response.levelAmount)
            {
                case -2:
                    message.SetValue("ElementName", "multiplier");
                    message.SetValue("PartName", "part_multi");
                    break;
                case -1:
                    message.SetValue("ElementName", "picks");
                    message.SetValue("PartName", "part_picks");
                    break;
                default:
                    message.SetValue("ElementName", "coins");
                    message.SetValue("PartName", "part_coins");
                    break;
            }

            message.Result=MessageResult.Selection;
        }

        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            // A cell that is already picked is ignored here and never reaches the base selection
            // handling, so no second request is made for it.
            if (_userSelection.Exists(index => index == e.Index))
                return;

            base.OnUserSelection(sender, e);
        }

        private void CreateFinishMessage(RoundMessage finishAnimMsg, BonusLevelResponse response, int itemId)
        {
            var item = response.zIcons[itemId];

            // Unpicked cells use the same codes: -2 and -1 show no number, while coin cells show
            // their value, and each kind gets its own dim state.
            switch (item.value)
            {
                case -2:
                    finishAnimMsg.SetValue("ItemValue", string.Empty);
                    finishAnimMsg.SetValue("DimStateName", "up_1_dim");
                    break;
                case -1:
                    finishAnimMsg.SetValue("ItemValue", string.Empty);
                    finishAnimMsg.SetValue("DimStateName", "up_2_dim");
                    break;
                default:
                    finishAnimMsg.SetValue("ItemValue", item.value);
                    finishAnimMsg.SetValue("DimStateName", "up_3_dim");
                    break;
            }

            finishAnimMsg.SelectedValue = itemId;
            finishAnimMsg.Result = MessageResult.FinishBonus;
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            // The local selection is recorded once. The iterator body runs only when enumerated,
            // so the record is made when the messages are consumed.
            if (!_userSelection.Exists(index => index == localSelection))
                _userSelection.Add(localSelection);

            var selectionMessage = new RoundMessage(MessageResult.LoadScene);
            selectionMessage.SelectedValue = localSelection;
            yield return selectionMessage;

            var userSelectionResultMessage = new RoundMessage(MessageResult.LoadScene);
            InitRoundMessage(userSelectionResultMessage, response);
            yield return userSelectionResultMessage;

            var userSelectionMessage = new RoundMessage(MessageResult.LoadScene);
            userSelectionMessage.SetValue("UserPicks", --_picks);
            // While the bonus is still Active, the total is shown without the multiplier applied.
            // For example, an amount of 300 with multiplier 3 shows 100; once the bonus is no
            // longer Active, the full amount is shown.
            userSelectionMessage.TotalWin = BonusGameState == BonusState.Active
                ? (int)(response.amount / response.multiplayer)
                : (int)response.amount;
            userSelectionMessage.SelectedValue = (int)response.userSelection;
            userSelectionMessage.SetValue("DefaultPosition", _defaultParticleObjectPosistion);

            switch ((int) response.levelAmount)
            {
                case -2:
                    userSelectionMessage.SetValue("Multiplier", response.multiplayer);
                    userSelectionMessage.Result = MessageResult.MultiplierChange;
                    break;
                case -1:
                    userSelectionMessage.SetValue("UserPicksNew", response.bonusMaxLevel);
                    userSelectionMessage.Result = MessageResult.UserPicksChange;
                    _picks = response.bonusMaxLevel;
                    break;
                default:
                    userSelectionMessage.SetValue("ItemValue", response.levelAmount);
                    userSelectionMessage.Result = MessageResult.Win;
                    break;
            }

            _picks = response.bonusMaxLevel;
            yield return userSelectionMessage;

            // Once the bonus state is Closed, every cell that was not picked is revealed in index
            // order before the Finish and final round messages.
            if (BonusGameState == BonusState.Closed)
            {
                for (var i = 0; i < response.zIcons.Count; i++)
                {
                    if (_userSelection.Exists(index => index == i))
                        continue;

                    var finishAnimMsg = new RoundMessage(MessageResult.LoadScene);
                    CreateFinishMessage(finishAnimMsg, response, i);
                    yield return finishAnimMsg;
                }

                yield return new RoundMessage(MessageResult.LoadScene)
                             {Result = MessageResult.Finish};

                // The finish formula is built from the total win, the multiplier and the bet
                // truncated to an int.
                var finisMsg = base.GetFinishMessage(response, BonusHelper.GetFinishFormula(response.totalWin,
                                                                                  response.multiplayer,
                                                                                  (int)response.totalbet));
                yield return new NextRoundMessage(MiniGameEngine.LastRoundIndex, finisMsg);
            }
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            var initMessage = new RoundMessage(MessageResult.LoadScene);
            // Reuses start initialisation, which also resets _picks to the stored bonusMaxLevel.
            InitializeStartMessage(initMessage, bonusMessage);

            // Two parallel lists are used: the cell indexes chosen and the icon code each one
            // revealed, matched by position. The icons list must be at least as long as the
            // choices list.
            var choices = BonusLevelResponseExtensions.GetAdditionalValueList<int>(bonusMessage, "RESTORE_CHOISES");
            var icons = BonusLevelResponseExtensions.GetAdditionalValueList<int>(bonusMessage, "RESTORE_ICONS");

            for (var i = 0; i < choices.Count; i++)
            {
                var restoreMessage = new RoundMessage(MessageResult.LoadScene);
                restoreMessage.SelectionArgs = GetSelectionArgs(choices[i]);
                restoreMessage.Result = MessageResult.RestoreSelection;
                restoreMessage.SelectedValue = choices[i];
                // Adding restored cells to the picked list lets OnUserSelection reject clicks on
                // them, and keeps them out of the final reveal.
                _userSelection.Add(choices[i]);
                switch ((int) icons[i])
                {
                    case -2:
                        restoreMessage.SetValue("ItemValue", string.Empty);
                        restoreMessage.SetValue("ElementName", "multiplier");
                        break;
                    case -1:
                        restoreMessage.SetValue("ItemValue", string.Empty);
                        restoreMessage.SetValue("ElementName", "picks");
                        break;
                    default:
                        restoreMessage.SetValue("ItemValue", icons[i]);
                        restoreMessage.SetValue("ElementName", "coins");
                        break;
                }

                RestoreMessages.Add(restoreMessage);
            }

            // Restore continues at round 1 with the rebuilt start message.
            return new NextRoundMessage(1, initMessage);
        }
    }
}
