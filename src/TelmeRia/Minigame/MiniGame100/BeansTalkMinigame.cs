/*
 * Runs a six-step pick sub-game. GetRoundMessages turns each response into a round message that
 * holds the visual state of every item. It then yields either a Pick message, which advances the
 * step counter, or a finish message once the response reports saved data. GetRestoreMessage
 * replays saved choices through the same method, so _step and _isBigWinBonus advance as they do in
 * live play. PrepareFinalMessage reads _isBigWinBonus, so its outcome is right only after the
 * finishing round has been enumerated.
 */
using System.Collections.Generic;
using System.Linq;

using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;

using Slots.Common.API.Model.Machine;

namespace TelmeRia.Minigame.MiniGame100
{
    internal class BeansTalkMinigame : ISubMinigame
    {
        /// <summary>
        /// Compared against _step; a positive pick made while _step equals this value is shown as
        /// treasure, and finishing on it can give the big win.
        /// </summary>
        private const int LAST_STEP_INDEX = 6;
        
        private const string PICK_STATE = "pick";
        private const string HAND_STATE = "hand";
        private const string BLUR_STATE = "blur";

        private const string VALUES_KEY = "Values";
        private const string WIN_TYPE_KEY = "WinType";
        private const string ITEM_STATES_KEY = "ItemStates";
        private const string ARROW_STATES_KEY = "ArrowStates";
        private const string TEXT_STATES_KEY = "TextStates";
        private const string JACK_STATE_KEY = "JackState";
        private const string VIME_STATES_KEY = "VimeStates";
        private const string ITEM_SOUND_STATE = "ItemSoundState";

        /// <summary>
        /// Starts at 1 and grows only when GetRoundMessages yields its Pick message. Because that
        /// method is an iterator, the increment happens only when the caller enumerates past the
        /// first message.
        /// </summary>
        private int _step = 1;
        /// <summary>
        /// Set only in the finishing branch of GetRoundMessages, so it stays false until a
        /// finishing round has been enumerated.
        /// </summary>
        private bool _isBigWinBonus = false;
        
        public void InitializeStartMessage(IRoundMessage initMessage)
        {
        }

        public bool BreakSelection(int selection)
        {
            return false;
        }

        public INextRoundMessage GetRestoreMessage(
            BonusLevelResponse bonusMessage,
            List<IMessageCore> restoreMessages,
            System.Func<int, SelectionEventArgs> getSelectionArgs)
        {
            // Pairs each saved choice with that level's saved icon values; Zip stops at the
            // shorter sequence, so extra entries on either side are dropped.
            var restoreData = bonusMessage.userChoices
                .Zip(bonusMessage.savedDataByLevels, (s, v) => new { Selection = s, Values = v })
                .Select(x => new BonusLevelResponse
                {
                    userSelection = x.Selection,
                    icons = x.Values.Select(v => (long)v).ToList()
                });

            long amount  = 0;
            foreach (var item in restoreData)
            {
                // The picked icon is that level's win, and amount keeps a running sum: picks worth
                // 5, then 0, then 7 give totals of 5, 5 and 12. Each userSelection must be a valid
                // index into its icons.
                item.levelAmount = item.icons[item.userSelection];
                amount += item.icons[item.userSelection];
                item.amount = amount;
                var message = getSelectionArgs.Invoke(item.userSelection);
                message.RestoreDefaults = true;
                // AddRange enumerates GetRoundMessages fully, so the step counter and the big-win
                // flag advance during restore.
                restoreMessages.AddRange(GetRoundMessages(item, message));
            }

            return new NextRoundMessage((int)BaseRestoreState.Restore, new RoundMessage(MessageResult.Start));
        }
        
        public IEnumerable<IMessageCore> GetRoundMessages(BonusLevelResponse response, SelectionEventArgs selectionArgs)
        {
            selectionArgs.RestoreDefaults = true;
            var roundMessage = 
                new RoundMessage(MessageResult.Start)
                {
                   Result = MessageResult.Mult,
                    SelectionArgs = selectionArgs,
                    TotalWin = (int)response.amount
                };

            // Each list has one entry per icon, aligned by index with Values, so every item's look
            // is derived from its value and whether it is the selected index.
            roundMessage.SetValue(VALUES_KEY, response.icons)
                .SetValue(ITEM_STATES_KEY, response.icons
                    .Select((v, i) => GetItemState((int)v, i == response.userSelection, _step == LAST_STEP_INDEX)).ToList())
                .SetValue(ARROW_STATES_KEY, response.icons
                    .Select((v, i) => i == response.userSelection ? PICK_STATE : "hide").ToList())
                .SetValue(TEXT_STATES_KEY, response.icons
                    .Select((v, i) => GetTextState(v, i == response.userSelection)).ToList())
                .SetValue(VIME_STATES_KEY, response.icons
                    .Select((v, i) => i == response.userSelection ? "down" : BLUR_STATE).ToList())
                .SetValue(JACK_STATE_KEY, response.levelAmount > 0 ? "static" : HAND_STATE)
                .SetValue(ITEM_SOUND_STATE, GetItemSoundState(response.levelAmount, _step == LAST_STEP_INDEX));

            yield return roundMessage;

            // Any bonus state other than saved data means the game goes on with one more pick,
            // whose SelectedValue is the new step.
            if (response.GetBonusState() != BonusState.SavedData)
            {
                yield return new RoundMessage(MessageResult.Pick)
                {
                    Picks = 1,
                    SelectedValue = ++_step
                };
            }
            else
            {
                // This must be set before GetFinishMessage runs, because that method and
                // PrepareFinalMessage both read it to choose between win and finish.
                _isBigWinBonus = _step == LAST_STEP_INDEX && response.levelAmount > 0;
                yield return GetFinishMessage(response);
            }
        }
        
        public IMessageCore PrepareFinalMessage(IRoundMessage finishMessage)
        {
            finishMessage.SetValue(WIN_TYPE_KEY, _isBigWinBonus ? "win" : "lose");
            return finishMessage;
        }
        
        private IMessageCore GetFinishMessage(BonusLevelResponse response)
        {
            return new RoundMessage(_isBigWinBonus ? MessageResult.WinBonusGame : MessageResult.Finish);
        }
        
        private object GetItemSoundState(double levelAmount, bool isLastRound)
        {
            // A positive win on the last step plays treasure, any other positive win plays
            // money_bag, and no win plays the hand sound.
            if (levelAmount > 0 & isLastRound)
                return "treasure";

            if (levelAmount > 0)
                return "money_bag";

            return HAND_STATE;
        }
        
        private object GetItemState(int value, bool isSelectgedItem, bool isLastRound)
        {
            // The order of checks decides the state. At the last step a selected value of 3 gives
            // treasure; at an earlier step it gives coins. An unselected 3 gives coins_disable, a
            // selected 0 gives default and an unselected 0 gives giant.
            if (value > 0 & isSelectgedItem & isLastRound)
                return "treasure";

            if (value > 0 & isSelectgedItem)
                return "coins";

            if (value > 0)
                return "coins_disable";

            if (isSelectgedItem)
                return "default";

            return "giant";
        }

        private object GetTextState(long value, bool isSelectgedItem)
        {
            // The selected winning item is blue, other winning items are gray, and empty items
            // stay default.
            if (value > 0 & isSelectgedItem)
                return "blue";

            if (value > 0)
                return "gray";

            return "default";
        }
    }
}
