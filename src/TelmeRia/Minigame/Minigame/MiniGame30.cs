/*
 * Runs a 16-pick bonus round in which each revealed amount belongs to one of four characters, and
 * counts picks per character to drive glow effects on the client. InitializeStartMessage maps each
 * offered amount to its position, and that position is the character index used everywhere else.
 * Each server response is turned into a selection message that updates the shared pick lists and
 * per-character counters. When the bonus is finished, a dimming message and a finish message
 * follow. A restore rebuilds the same lists and counters from saved picks before play continues.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Shared.Bonus.Messages;
using TelmeRia.Slot.Events.TopPanelEvents;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne.Ext;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;

namespace TelmeRia.Minigame.Minigame
{
    public class MiniGame30 : MiniGamePluginV3<BonusLevelResponse>
    {
        #region Private Members

        private const int MaxWinStep = 3;

        /// <summary>
        /// Number of picks made so far for each character index 0-3; a character index outside 0-3
        /// has no entry and makes the indexer throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<int, int> _winSteps = new Dictionary<int, int>
        {
            {0, 0}, {1, 0}, {2, 0}, {3, 0}
        };

        /// <summary>
        /// Maps a win amount to its character index, for example values [100, 250, 500, 1000] give
        /// {100:0, 250:1, 500:2, 1000:3}; a repeated amount keeps its last position.
        /// </summary>
        private readonly Dictionary<int, int> _winValues = new Dictionary<int, int>();
        /// <summary>
        /// Board positions already picked; the final message dims every position not in this list.
        /// </summary>
        private readonly List<int> _selectedItems = new List<int>();
        private readonly List<int> _notSelectedItems = Enumerable.Range(0, 16).ToList();

        #endregion

        public MiniGame30(IGameService gameService, MinigameStartParams startParams, SlotsGame game)
            : base(30, gameService, startParams, game)
        {
        }

        /// <summary>
        /// Hides the top panel for the length of the minigame; Stop shows it again.
        /// </summary>
        public override void Start()
        {
            base.Start();
            EventAggregator.SendMessageAsync(new TopPanelVisible(false));
        }

        public override void Stop()
        {
            EventAggregator.SendMessageAsync(new TopPanelVisible(true));
            base.Stop();
        }
        
        /// <summary>
        /// Builds the opening message and fills the amount-to-character map that every later lookup
        /// depends on, so it must run before any response is converted.
        /// </summary>
        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
        {
            base.InitializeStartMessage(initMessage, bonusMessage);
            if (bonusMessage == null)
            {
                return;
            }

            // Sends the offered amounts to the client as formatted strings, in the same order that
            // defines the character indexes.
            var winValues = bonusMessage.values.Select(val => val.ToCommaSeparatedString()).ToList();
            initMessage.SetValue("winValues", winValues);
            initMessage.Picks = 16;
            int index = 0;
            foreach (var value in bonusMessage.values)
            {
                if (_winValues.ContainsKey(value))
                {
                    _winValues[value] = index;
                }
                else
                {
                    _winValues.Add(value, index);
                }

                index++;
            }
        }

        /// <summary>
        /// As an iterator, this only records the pick and updates the counters when the caller
        /// enumerates it.
        /// </summary>
        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            var selectionMessage = new RoundMessage(MessageResult.GameExtraResult)
            {
                Result = MessageResult.RoundNextResult
            };

            _notSelectedItems.Remove(response.userSelection);
            _selectedItems.Add(response.userSelection);
            selectionMessage.SetValue("selectedIndex", response.userSelection);
            // Turns the won amount into its character index, so an amount missing from the start
            // values throws here.
            int value = _winValues[(int) response.amount];
            selectionMessage.SetValue("selectedValue", value);
            // Increments the pick count of that character, for example a third 250 pick with the
            // map above takes _winSteps[1] from 2 to 3.
            int step = _winSteps[value];
            step++;
            _winSteps[value] = step;
            switch (step)
            {
                // A third pick of one character sends the "win3" glow over response.icons and
                // clears every turn-off list.
                case 3:
                    selectionMessage.SetValue("glowState", "win3");
                    selectionMessage.SetValue("glowingCards", response.icons);
                    selectionMessage.SetValue("turnOffIcons", new List<int>());
                    selectionMessage.SetValue("turnOffValues", new List<int>());
                    selectionMessage.SetValue("offGlow", new List<int>());
                    break;
                // A fourth pick sends "win4" on the chosen card and turns off picked cards showing
                // other amounts.
                case 4:
                    selectionMessage.SetValue("glowState", "win4");
                    selectionMessage.SetValue("glowingCards", response.userSelection);
                    var turnOffIndexes = new List<int>();
                    var turnOffValues = new List<int>();
                    // Treats response.icons[i] as the amount at board position i and reports each
                    // picked position whose amount differs from the winning one, together with
                    // that amount's character index.
                    for (int i = 0; i < response.icons.Count; i++)
                    {
                        if (_selectedItems.Contains(i) && response.icons[i] != response.amount)
                        {
                            turnOffIndexes.Add(i);
                            turnOffValues.Add(_winValues[(int)response.icons[i]]);
                        }
                    }
                    // Lists every character except the winner, for example winner index 1 gives
                    // offGlow [0, 2, 3].
                    var currentWinSteps = Enumerable.Range(0,4).ToList();
                    currentWinSteps.Remove(_winValues[(int)response.amount]);
                    selectionMessage.SetValue("turnOffIcons", turnOffIndexes);
                    selectionMessage.SetValue("turnOffValues", turnOffValues);
                    selectionMessage.SetValue("turnOffValues", turnOffValues);
                    selectionMessage.SetValue("offGlow", currentWinSteps);
                    break;
                default:
                    selectionMessage.SetValue("glowState", "default");
                    selectionMessage.SetValue("glowingCards", new List<int>());
                    selectionMessage.SetValue("turnOffIcons", new List<int>());
                    selectionMessage.SetValue("turnOffValues", new List<int>());
                    selectionMessage.SetValue("offGlow", new List<int>());
                    break;
            }

            // Sends the raw pick count as well, so the client also gets values such as 1, 2 or 5
            // that fall into the default branch.
            selectionMessage.SetValue("winStep", step);
            selectionMessage.SelectionArgs = GetSelectionArgs(response.userSelection);
            yield return selectionMessage;

            // Only a finished bonus emits the dimming message and the last-round finish message
            // after the selection.
            if (BonusGameState != BonusState.BonusFinished)
            {
                yield break;
            }

            yield return GetFinalMessage(response);
            yield return new NextRoundMessage(MiniGameEngine.LastRoundIndex,
                        GetFinishMessage(response));
        }
        
        /// <summary>
        /// Falls back to a formula built from total win and total bet when no formula is passed,
        /// and tags the result with the winning character's index.
        /// </summary>
        protected override IRoundMessage GetFinishMessage(BonusLevelResponse response, string formula = null)
        {
            var finishMessage = new RoundMessage(MessageResult.GameExtraResult);

            if (string.IsNullOrEmpty(formula))
            {
                formula = BonusHelper.GetFinishFormula(response.totalWin, response.totalbet);
            }

            finishMessage.SetValue("FinishFormula", formula);
            
            finishMessage.SetValue("CharId", _winValues[(int)response.amount]);
            
            finishMessage.SetValue("TotalWinResult", response.totalWin.ToCommaSeparatedString());
            return finishMessage;
        }

        /// <summary>
        /// Collects every unpicked position with the character index of its amount, so the client
        /// can reveal and dim the cards that were not chosen.
        /// </summary>
        private IMessageCore GetFinalMessage(BonusLevelResponse response)
        {
            var dimWin = new List<int>();
            var dimId = new List<int>();
            var index = 0;
            foreach (var value in response.icons)
            {
                if (!_selectedItems.Contains(index))
                {
                    dimWin.Add(_winValues[(int) value]);
                    dimId.Add(index);
                }
                index++;
            }
            

            var message = new RoundMessage(MessageResult.GameExtraResult)
            {
                Result = MessageResult.RoundWinAmountResult
            };
            
            message.SetValue("dimWin", dimWin);
            message.SetValue("dimId", dimId);
            return message;
        }

        /// <summary>
        /// Rebuilds state for a resumed round by running the normal start setup first and then, if
        /// picks were saved, queueing a restore message.
        /// </summary>
        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            var restoreMessage = new RoundMessage(MessageResult.GameExtraResult);
            InitializeStartMessage(restoreMessage, bonusMessage);
            if (bonusMessage.icons != null)
            {
                var selectionMessage = GetRestoreMessage(bonusMessage);
                RestoreMessages.Add(selectionMessage);
            }
            // Returns the rebuilt start message as round 1.
            return new NextRoundMessage(1, restoreMessage);
        }

        /// <summary>
        /// Remaps the amounts from the saved RESTORE_ICONS list, which overrides the mapping
        /// InitializeStartMessage built from bonusMessage.values.
        /// </summary>
        private IRoundMessage GetRestoreMessage(BonusLevelResponse bonusMessage)
        {
            var selectionMessage = new RoundMessage(MessageResult.GameExtraResult)
            {
                Result = MessageResult.GameRestoreResult
            };

            //restore values
            var restoreValues = bonusMessage.GetAdditionalValueList<int>("RESTORE_ICONS");
            int index = 0;
            foreach (var restoreValue in restoreValues)
            {
                if (_winValues.ContainsKey(restoreValue))
                {
                    _winValues[restoreValue] = index;
                }
                else
                {
                    _winValues.Add(restoreValue, index);
                }

                index++;
            }

            var winValues = restoreValues.Select(val => val.ToCommaSeparatedString()).ToList();
            selectionMessage.SetValue("winValues", winValues);

            //restore indexes
            selectionMessage.SetValue("selectedIndexes", bonusMessage.icons);
            // Here bonusMessage.icons holds picked board positions, which are replayed into the
            // picked and unpicked lists.
            foreach (var value in bonusMessage.icons)
            {
                _selectedItems.Add((int) value);
                _notSelectedItems.Remove((int)value);
            }

            //restore values
            var values = new List<int>();
            index = 0;
            // Replays each saved pick amount through the counters, the same way live picks
            // increment them.
            foreach (var value in bonusMessage.values)
            {
                values.Add(_winValues[value]);
                int val = _winValues[value];
                int step = _winSteps[val];
                step++;
                _winSteps[val] = step;
                index++;
            }
            // A character with n picks is restored as "win" + n, for example two picks give
            // "win2", and zero picks give "default".
            selectionMessage.SetValue("char0Step", _winSteps[0] > 0 ? "win" + _winSteps[0] : "default");
            selectionMessage.SetValue("char1Step", _winSteps[1] > 0 ? "win" + _winSteps[1] : "default");
            selectionMessage.SetValue("char2Step", _winSteps[2] > 0 ? "win" + _winSteps[2] : "default");
            selectionMessage.SetValue("char3Step", _winSteps[3] > 0 ? "win" + _winSteps[3] : "default");
            selectionMessage.SetValue("selectedValues", values);

            //restore glow states
            if (_winSteps[0] < 3)
            {
                // Glow only returns for characters with at least three picks, matching the live
                // "win3" and "win4" states.
                selectionMessage.SetValue("glowState0", "default");
                selectionMessage.SetValue("glowCards0", new List<int>());
            }
            else
            {
                selectionMessage.SetValue("glowState0", "win" + _winSteps[0]);
                var glowCards = new List<int>();
                // Gathers the picked positions whose saved amount maps to character 0, pairing
                // values[i] with icons[i] by position.
                for (int i = 0; i < bonusMessage.values.Count; i++)
                {
                    if (_winValues[bonusMessage.values[i]] == 0)
                        glowCards.Add((int) bonusMessage.icons[i]);
                }
                selectionMessage.SetValue("glowCards0", glowCards);
            }

            if (_winSteps[1] < 3)
            {
                selectionMessage.SetValue("glowState1", "default");
                selectionMessage.SetValue("glowCards1", new List<int>());
            }
            else
            {
                // Characters 1 to 3 repeat the character 0 glow logic with their own index.
                selectionMessage.SetValue("glowState1", "win" + _winSteps[1]);
                var glowCards = new List<int>();
                for (int i = 0; i < bonusMessage.values.Count; i++)
                {
                    if (_winValues[bonusMessage.values[i]] == 1)
                        glowCards.Add((int)bonusMessage.icons[i]);
                }
                selectionMessage.SetValue("glowCards1", glowCards);
            }

            if (_winSteps[2] < 3)
            {
                selectionMessage.SetValue("glowState2", "default");
                selectionMessage.SetValue("glowCards2", new List<int>());
            }
            else
            {
                selectionMessage.SetValue("glowState2", "win" + _winSteps[2]);
                var glowCards = new List<int>();
                for (int i = 0; i < bonusMessage.values.Count; i++)
                {
                    if (_winValues[bonusMessage.values[i]] == 2)
                        glowCards.Add((int)bonusMessage.icons[i]);
                }
                selectionMessage.SetValue("glowCards2", glowCards);
            }

            if (_winSteps[3] < 3)
            {
                selectionMessage.SetValue("glowState3", "default");
                selectionMessage.SetValue("glowCards3", new List<int>());
            }
            else
            {
                selectionMessage.SetValue("glowState3", "win" + _winSteps[3]);
                var glowCards = new List<int>();
                for (int i = 0; i < bonusMessage.values.Count; i++)
                {
                    if (_winValues[bonusMessage.values[i]] == 3)
                        glowCards.Add((int)bonusMessage.icons[i]);
                }
                selectionMessage.SetValue("glowCards3", glowCards);
            }

            return selectionMessage;
        }
    }
}
