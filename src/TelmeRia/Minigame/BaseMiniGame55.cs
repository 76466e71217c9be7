/*
 * Drives a pick-style bonus round: each pick lowers a remaining-picks counter, positive picks add
 * to the win, and negative picks reveal an animal and add picks. Live responses go through
 * ConvertResponseToMessage and saved sessions go through CreateRestoreMessages. Both feed
 * GetCustomRoundMessage, which mutates _picks, _animalsCount and _buttons. Because of that shared
 * state, restore must replay choices in their saved order before live play continues. When the
 * bonus finishes, the revealed-animal count decides between a win-all ending and a lose ending.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ZALVETIA.Common.UI.Extensions;
using TelmeRia.Minigame.MiniGamePluginV3;

using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;

using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;


namespace TelmeRia.Minigame
{
    public class BaseMiniGame55 : MiniGamePluginV3.MiniGamePluginV3
    {
        /// <summary>
        /// Animal states indexed by the entries of the values list. Its Count is the number of
        /// animals needed for a win-all.
        /// </summary>
        protected List<string> _items;
        /// <summary>
        /// Selection indexes that have already revealed an animal; GetLastRoundMessage leaves these
        /// out of WinButtons.
        /// </summary>
        private readonly List<int> _buttons;
        /// <summary>
        /// Picks remaining; decremented once per pick and raised by the magnitude of each negative
        /// pick.
        /// </summary>
        protected int _picks;
        /// <summary>
        /// Number of animals revealed so far, counted by GetAnimalState.
        /// </summary>
        private int _animalsCount;

        public BaseMiniGame55(IGameService gameService, MinigameStartParams startParams, int miniGameId, SlotsGame game)
            : base(miniGameId, gameService, startParams, game)
        {
            _buttons = new List<int>();
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
        {
            base.InitializeStartMessage(initMessage, bonusMessage);

            // The start message's Picks and the internal counter are set separately; later round
            // messages report _picks, which starts at 3.
            initMessage.Picks = 12;
            _picks = 3;
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            var initMessage = new RoundMessage(MessageResult.StartGame);

            InitializeStartMessage(initMessage, bonusMessage);

            var icons = bonusMessage.icons.Select(x => (int)x).ToList();
            var userChoices = bonusMessage.userChoices;
            var allValues = bonusMessage.values;

            var totalWin = 0;
            bool playStartAnimation = true;
            int roundIndex = 0;

            // With saved choices present, restore resumes at round 1 without the start animation,
            // preceded by a ChangeLevel message built from the start message.
            if (userChoices.Count > 0)
            {
                playStartAnimation = false;
                roundIndex = 1;

                var changeLevelMessage = new RoundMessage(MessageResult.ChangeLevel);
                changeLevelMessage.InitFromRoundMessage(initMessage);
                RestoreMessages.Add(changeLevelMessage);
            }

            // Saved choices are replayed in order so _picks, _animalsCount and _buttons end as in
            // live play. icons[userChoice] is the value of choice i.
            for (var i = 0; i < userChoices.Count; i++)
            {
                var userChoice = userChoices[i];
                var value = icons[userChoice];

                if (value > 0)
                {
                    totalWin += value;
                }

                // AddRange enumerates the lazy iterator at once, so animalIndexes[0] is read and
                // _picks is changed before the RemoveAt below runs.
                RestoreMessages.AddRange(this.GetCustomRoundMessage(totalWin, value, userChoice, allValues));

                if (value < 0)
                {
                    // Each negative pick consumes the head of allValues, so the next negative pick
                    // reads the next animal index.
                    allValues.RemoveAt(0);
                }
            }

            var result = new NextRoundMessage(roundIndex, initMessage)
            {
                PlayStartAnimation = playStartAnimation
            };

            return result;
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            var totalWin = (int)response.amount;
            var selectedValue = (int)response.levelAmount;

            foreach (var roundMessage in this.GetCustomRoundMessage(totalWin, selectedValue, response.userSelection, response.values))
            {
                yield return roundMessage;
            }

            if (this.BonusGameState == BonusState.BonusFinished)
            {
                // A win-all means every entry of _items has been revealed through GetAnimalState.
                var isWinAll = _animalsCount == _items.Count;

                yield return this.GetLastRoundMessage(totalWin, response.icons,  response.values,  isWinAll);

                if (isWinAll)
                {
                    yield return new RoundMessage(MessageResult.WinAll);
                }

                var finalMessage = this.GetFinishMessage(response);

                finalMessage.SetValue("WinType", isWinAll ? "win" :  "lose");
                yield return new NextRoundMessage(this.MiniGameEngine.LastRoundIndex, finalMessage);
            }
        }

        /// <summary>
        /// Here values receives the response icons and animals receives the response values.
        /// Negative icons mark animal slots: they are dimmed as animals, and those not already
        /// picked are listed as buttons to highlight.
        /// </summary>
        private IMessageCore GetLastRoundMessage(int totalWin, List<long> values, List<int> animals, bool isWinAll)
        {
            var lastMessage = new RoundMessage(isWinAll ? MessageResult.WinBonus : MessageResult.ToEnableButtons)
                {
                    AllValues = values.Cast<object>(),
                    TotalWin = totalWin
                };

            var states = new List<string>();
            var buttons = new List<int>();

            for (var i = 0; i < values.Count; i++)
            {
                if (values[i] < 0)
                {
                    if (!_buttons.Contains(i))
                    {
                        buttons.Add(i);
                    }

                    states.Add("dim_animals");
                }
                else
                {
                    states.Add("dim_text");
                }
            }

            // The method group binds to Select's indexed overload, so each entry's list position
            // is passed as the selection. This runs after WinButtons is built, and it still
            // increments _animalsCount and appends to _buttons.
            var animalStates = animals.Select(this.GetAnimalState).ToList();

            lastMessage.SetValue("States", states);
            lastMessage.SetValue("WinButtons", buttons);
            lastMessage.SetValue("AnimalStates", animalStates);

            return lastMessage;
        }

        private IEnumerable<IRoundMessage> GetCustomRoundMessage(int totalWin, int selectedValue, int selectionIndex, IList<int> animalIndexes)
        {
            var message = new RoundMessage(MessageResult.StartGame);

            // The pre-decrement shows the count after this pick: with _picks at 3, the first
            // message shows 2.
            message.Picks = --_picks;
            message.SelectionArgs = this.GetSelectionArgs(selectionIndex);

            yield return message;

            var result = MessageResult.WinMultiplyMinigame;
            string animalState = null;

            if (selectedValue < 0)
            {
                // Subtracting a negative value adds picks: from 2, a value of -2 leaves 4 picks,
                // which the second message reports.
                _picks -= selectedValue;
                result = MessageResult.ToShowWinsOnReels;

                animalState = this.GetAnimalState(animalIndexes[0], selectionIndex);
            }

            var nextMessage = this.GetRoundMessage(totalWin, _picks, selectedValue, selectionIndex);

            nextMessage.Result = result;
            nextMessage.SetValue("CurrentAnimal", animalState);

            yield return nextMessage;

            // While the bonus continues, an animal reveal is followed by a copy of the reveal
            // message with the ToShowLosesOnReels result.
            if (result == MessageResult.ToShowWinsOnReels && this.BonusGameState != BonusState.BonusFinished)
            {
                var msg = new RoundMessage(MessageResult.ToShowLosesOnReels);

                msg.InitFromRoundMessage((RoundMessage)nextMessage);

                yield return msg;
            }
        }

        /// <summary>
        /// Returns the state at index and records the reveal as a side effect, so each call counts
        /// toward the win-all check.
        /// </summary>
        private string GetAnimalState(int index, int selection)
        {
            var state = _items[index];

            _animalsCount++;
            _buttons.Add(selection);

            return state;
        }
    }
}
