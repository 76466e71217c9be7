/*
 * Runs a twelve-item book pick bonus in which each pick spends one life and reveals either coins
 * or a lock. Lives come from the response's `bonusMaxLevel`. Each pick response decrements lives,
 * updates the selected and not-selected lists, and counts a lock when the level amount is not
 * positive. When the bonus state is Win, a final message reports whether exactly three locks were
 * found, followed by the finish message. Restore resets lives and replays the saved choices
 * through the same counting so the screen shows the current picks left and lock state.
 */
namespace TelmeRia.Minigame.MiniGame163
{
    using TelmeRia.Minigame.MiniGamePluginV3;
    using MinigameEngine.Core.Messaging;
    using MinigameEngine.Infrastructure.Messaging;
    using Slots.Common;
    using Slots.Common.API.Model.Machine;
    using Slots.Common.Machines;
    using Slots.Common.Slot;
    using Slots.Common.Utils;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class MiniGame163Werewolf : MiniGamePluginV3
    {
        private const int ItemsCount = 12;
        /// <summary>
        /// The final character state is "win" only when the lock count equals this exactly.
        /// </summary>
        private const int LocksCountToWin = 3;

        /// <summary>
        /// Starts as indexes 0–11 and shrinks by one index per pick; an index that is not present
        /// is simply ignored by `Remove`.
        /// </summary>
        private readonly List<int> _notSelectedItems;
        private readonly List<int> _selectedItems = new List<int>();

        private int _lives;
        private int _locks;

        public MiniGame163Werewolf(IGameService gameService, MinigameStartParams startParams, SlotsGame game)
            : base(163, gameService, startParams, game)
        {
            _notSelectedItems = Enumerable.Range(0, ItemsCount).ToList();
        }

        protected override string GetConfigFileName()
        {
            return "bonus/book/werewolf.xml";
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
        {
            base.InitializeStartMessage(initMessage, bonusMessage);
            // Lives are set after the base initialization, from the response's `bonusMaxLevel`.
            _lives = bonusMessage.bonusMaxLevel;
            InitializeValues(initMessage, bonusMessage);
        }

        protected virtual void InitializeValues(IRoundMessage message, BonusLevelResponse bonusMessage)
        {
            message.Picks = _lives;
            message.SetValue("picksLeft", _lives);
            message.SetValue("winAmount", bonusMessage.amount);
            // Jackpot values are scaled by the average bet, so values [5,10] with bet 2 become
            // [10,20], indexed 0 and 1.
            message.SetValue("jackpotIndexes", Enumerable.Range(0, bonusMessage.values.Count).ToList());
            message.SetValue("jackpotValues", bonusMessage.values.Select(x => x * bonusMessage.averageBet));
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            var message = new RoundMessage();
            _lives--;
            _selectedItems.Add(response.userSelection);
            _notSelectedItems.Remove(response.userSelection);

            // A positive level amount is a coin pick, reported as Lose. Zero or negative counts as
            // a lock and is reported as Win.
            if (response.levelAmount > 0)
            {
                message.Result = MessageResult.Lose;
            }
            else
            {
                _locks++;
                message.Result = MessageResult.Win;
                // This is the lock count after incrementing, so the first lock sends 1.
                message.SetValue("lockIndex", _locks);
            }

            // The shown value is always positive: level amount -3 with bet 2 gives 6.
            var levelWin = Math.Abs(response.levelAmount) * response.averageBet;
            message.SetValue("selectedIndex", response.userSelection);
            message.SetValue("selectedValue", FormatWinValue(levelWin));
            message.SetValue("picksLeft", _lives);
            message.SetValue("winAmount", response.amount);
            yield return message;

            if (BonusGameState == BonusState.Win)
            {
                yield return GetFinalMessage(response);
                yield return new NextRoundMessage(MiniGameEngine.LastRoundIndex, GetFinishMessage(response));
            }
        }

        private IMessageCore GetFinalMessage(BonusLevelResponse response)
        {
            var message = new RoundMessage();
            message.Result = MessageResult.Opened;
            message.SetValue("characterState", _locks == LocksCountToWin ? "win" : "lose");
            return message;
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            var message = new RoundMessage();
            // Lives are reset before `GenerateRestoreMessage` subtracts one per replayed choice.
            // `InitializeValues` then shows what remains: max 5 with two saved picks gives
            // picksLeft 3.
            _lives = bonusMessage.bonusMaxLevel;
            RestoreMessages.Add(GenerateRestoreMessage(bonusMessage));
            InitializeValues(message, bonusMessage);
            return new NextRoundMessage(0, message);
        }

        private IMessageCore GenerateRestoreMessage(BonusLevelResponse response)
        {
            var message = new RoundMessage(MessageResult.Restore);

            var coinsWinIndexes = new List<int>();
            var locksWinIndexes = new List<int>();
            var winIndexes = new List<int>();
            var winValues = new List<string>();

            var userChoices = response.GetAdditionalValueList<int>("USER_CHOISE_IN_NEW_LEWEL");
            var icons = response.GetAdditionalValueList<int>("RESTORE_ICONS");

            // If either saved list is missing, nothing is replayed and the message carries empty
            // lists with "lock_0". The loop reads icons by the same position as the choices.
            if (userChoices != null && icons != null)
            {
                for (var i = 0; i < userChoices.Count; i++)
                {
                    var userChoice = userChoices[i];
                    var icon = icons[i];

                    _lives--;
                    _selectedItems.Add(userChoice);
                    _notSelectedItems.Remove(userChoice);

                    // Uses the same rule as a live pick: positive is coins, otherwise a lock.
                    if (icon > 0)
                    {
                        coinsWinIndexes.Add(userChoice);
                    } else
                    {
                        _locks++;
                        locksWinIndexes.Add(userChoice);
                    }

                    winIndexes.Add(userChoice);

                    var winValue = Math.Abs(icon) * response.averageBet;
                    winValues.Add(FormatWinValue(winValue));
                }
            }

            message.SetValue("coinsWinIndexes", coinsWinIndexes);
            message.SetValue("locksWinIndexes", locksWinIndexes);
            message.SetValue("winIndexes", winIndexes);
            message.SetValue("winValues", winValues);
            // The lock count becomes a state name, so two locks give "lock_2".
            message.SetValue("lockState", "lock_" + _locks);
            // The selected list itself is passed, not a copy, with -1 as the second argument.
            message.SelectionArgs = new SelectionEventArgs(_selectedItems, -1);
            return message;
        }

        private string FormatWinValue(double win)
        {
            return win.ToShortenedString();
        }
    }
}
