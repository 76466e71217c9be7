/*
 * Adds a jackpot to the Book0 pick game. A value of 0 counts as a jackpot: it is treated as a win,
 * shown as "JACKPOT", and selects a separate final popup. levelAmount is passed as "jackpotValue"
 * to both the start and restore messages. The finish message splits the total win into the jackpot
 * part and the coin part.
 */
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using System.Collections.Generic;

namespace TelmeRia.Minigame.MiniGame179
{
    public class MiniGame179Book2 : MiniGame179Book0
    {
        /// <summary>
        /// Round indices passed to NextRoundMessage, picking the normal or the jackpot popup.
        /// </summary>
        private const int WinPopupIndex = 1;
        private const int JackpotWinPopupIndex = 2;

        public MiniGame179Book2(IGameService gameService, MinigameStartParams startParams, SlotsGame game) 
            : base(gameService, startParams, game) { }

        protected override string GetConfigFileName()
        {
            return "bonus/book/book2.xml";
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
        {
            base.InitializeStartMessage(initMessage, bonusMessage);
            initMessage.SetValue("jackpotValue", bonusMessage.levelAmount);
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            INextRoundMessage startMessage = base.CreateRestoreMessages(bonusMessage);
            startMessage.RoundMessage.SetValue("jackpotValue", bonusMessage.levelAmount);
            return startMessage;
        }

        /// <summary>
        /// Only an exact 0 is a jackpot.
        /// </summary>
        private bool IsJackpot(long value)
        {
            return value == 0;
        }

        protected override bool IsWin(long value)
        {
            return base.IsWin(value) || IsJackpot(value);
        }

        protected override string FormatWin(int index, long value, List<int> multiplierIndexes)
        {
            if (IsJackpot(value))
            {
                return "JACKPOT";
            }

            return base.FormatWin(index, value, multiplierIndexes);
        }

        protected override INextRoundMessage GetLastRoundMessage(BonusLevelResponse response, IRoundMessage finishMessage)
        {
            int userSelection = response.userSelection;
            // When there is only one icon, it is used whatever userSelection is.
            long selectedValue = response.icons.Count > 1 ? response.icons[userSelection] : response.icons[0];
            bool isJackpot = IsJackpot(selectedValue);
            return new NextRoundMessage(isJackpot ? JackpotWinPopupIndex : WinPopupIndex, finishMessage);
        }

        protected override IRoundMessage GetFinishMessage(BonusLevelResponse response, string formula = null)
        {
            IRoundMessage finishMsg = base.GetFinishMessage(response, formula);
            double jackpotWin = response.levelAmount;
            finishMsg.SetValue("jackpotWin", jackpotWin);
            // For example, totalWin 1500 with levelAmount 1000 gives coinsWin 500.
            finishMsg.SetValue("coinsWin", response.totalWin - jackpotWin);
            return finishMsg;
        }
    }
}
