/*
 * Runs a pick game on an 18-cell grid by turning bonus server responses into a queue of round
 * messages for the engine. The player starts with three picks. Live picks enter through
 * ConvertResponseToMessage and restored sessions through CreateRestoreMessages, and both route
 * each pick through GetCustomRoundMessage. That method updates the shared pick counter and barrel
 * counter. A negative cell value grants extra picks and advances the barrel counter. When the
 * bonus finishes, GetLastRoundMessage reveals the unpicked cells, and reaching four barrels
 * switches that reveal to an animated win-all sequence.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Minigame.MiniGamePluginV3;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;

namespace TelmeRia.Minigame
{
    public class MiniGame105 : MiniGamePluginV3.MiniGamePluginV3
    {
        /// <summary>
        /// Doubles as the grid size: GetLastRoundMessage scans cells 0 to 17 and indexes the cell
        /// values by these positions.
        /// </summary>
        private const int MaxPicks = 18;
        private const int StartPicks = 3;
        private const int BarrelCount = 4;

        private const string WIN_TYPE = "WinType";
        private const string STATES_KEY = "States";
        private const string BURREL_INDEX_KEY = "BurrelIndex";
        private const string WIN_PICKS_KEY = "WinPicks";
        private const string NOT_SELECTED_ITEMS_KEY = "NotSelectedItems";
        private const string NOT_SELECTED_TEXTS_KEY = "NotSelectedTexts";
        private const string SHOW_UNSELECTED_ITEMS_KEY = "ShowUnselectedItems";
        private const string PARTICLES_KEY = "Particles";

        /// <summary>
        /// Counts picks that hit a negative value; if it equals BarrelCount when the bonus
        /// finishes, the ending is win-all.
        /// </summary>
        private int _barrelIndex;
        /// <summary>
        /// Picks left; reset to StartPicks by InitializeStartMessage, lowered by one per pick and
        /// raised by the size of each negative value.
        /// </summary>
        private int _picks;
        /// <summary>
        /// Cells already chosen, used at the end to find which cells to reveal.
        /// </summary>
        private readonly List<int> _selectedItems = new List<int>(MaxPicks);

        public MiniGame105(IGameService gameService, MinigameStartParams startParams, SlotsGame game, int miniGameId = 105)
            : base(miniGameId, gameService, startParams, game)
        {
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
        {
            base.InitializeStartMessage(initMessage, bonusMessage);
            initMessage.Picks = MaxPicks;
            // The message advertises the grid size while the real counter starts at three;
            // GetCustomRoundMessage pre-decrements, so the first pick reports 2.
            _picks = StartPicks;
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            // Filled once here before replay; GetCustomRoundMessage does not add to this list, so
            // replayed picks are not counted twice.
            _selectedItems.AddRange(bonusMessage.userChoices);

            var startMsg = new RoundMessage(MessageResult.ShowStart);
            // This also resets _picks, so the replay below recounts picks from the start value.
            InitializeStartMessage(startMsg, bonusMessage);

            var icons = bonusMessage.icons;
            var userChoices = bonusMessage.userChoices;

            var totalWin = 0L;
            var playStartAnimation = true;
            var roundStart = 0;
            // With earlier choices the start animation is skipped, a restart message is queued,
            // and the returned round index becomes 1.
            if (userChoices.Count > 0)
            {
                playStartAnimation = false;
                roundStart = 1;

                var restartMessage = new RoundMessage(MessageResult.RestartMessage);
                restartMessage.InitFromRoundMessage(startMsg);
                RestoreMessages.Add(restartMessage);
            }

            for (var index = 0; index < userChoices.Count; index++)
            {
                var selectionIndex = userChoices[index];
                // icons is indexed by grid position, so it is read at the chosen cell.
                var winValue = icons[selectionIndex];
                // Only positive values add to the total. For example, chosen cells worth 5, -2 and
                // 10 give running totals 5, 5 and 15, and the -2 pick adds two picks.
                if (winValue > 0)
                {
                    totalWin += winValue;
                }

                RestoreMessages.AddRange(GetCustomRoundMessage(totalWin, (int) winValue, selectionIndex));
            }

            return new NextRoundMessage(roundStart, startMsg) { PlayStartAnimation = playStartAnimation };
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            // Unlike the restore path, the total comes from the server; levelAmount is this pick's
            // value and is negative for extra picks.
            var totalWin = (int)response.amount;
            var winLevel = (int)response.levelAmount;
            _selectedItems.Add(response.userSelection);

            foreach(var message in GetCustomRoundMessage(totalWin, winLevel, response.userSelection))
            {
                yield return message;
            }

            if (BonusGameState == BonusState.FinishBonus)
            {
                // Read after the loop above has fully enumerated GetCustomRoundMessage, so any
                // barrel increment from this pick is already counted.
                var isWinAll = _barrelIndex == BarrelCount;
                yield return GetLastRoundMessage(totalWin, response.icons, isWinAll);

                var message = GetFinishMessage(response, null);
                message.SetValue(WIN_TYPE, isWinAll ? "win" : "lose");
                yield return new NextRoundMessage(MiniGameEngine.LastRoundIndex, message);
            }
        }

        private IMessageCore GetLastRoundMessage(int totalWin, List<long> values, bool isWinAll)
        {
            var rm = new RoundMessage(isWinAll ? MessageResult.ShowWinAll : MessageResult.ShowLastRound) { AllValues = values.Cast<object>(), TotalWin = totalWin };

            var notSelectedItems = new List<int>(MaxPicks - _selectedItems.Count);
            var notSelectedTexts = new List<int>(notSelectedItems.Capacity);
            var notSelectedStates = new List<string>(notSelectedItems.Capacity);
            for (var i = 0; i < MaxPicks; i++)
            {
                if (!_selectedItems.Contains(i))
                {
                    notSelectedItems.Add(i);
                    // The states list stays aligned with notSelectedItems, while texts hold only
                    // positive cells. For example, unpicked cells 3 (value 7) and 9 (value -1)
                    // give items [3, 9], texts [3] and states [dimmed, oil_dimmed].
                    if (values[i] > 0)
                    {
                        notSelectedTexts.Add(i);
                        notSelectedStates.Add("dimmed");
                    }
                    else
                    {
                        notSelectedStates.Add("oil_dimmed");
                    }
                }
            }

            rm.SetValue(NOT_SELECTED_ITEMS_KEY, notSelectedItems);
            // A losing end dims the cells statically; win-all replaces that with an animation and
            // one particle index per unpicked cell.
            if (!isWinAll)
            {
                rm.SetValue(NOT_SELECTED_TEXTS_KEY, notSelectedTexts);
                rm.SetValue(STATES_KEY, notSelectedStates);
            }
            else // ShowWinAll message
            {
                rm.DynamicActions.Add(SHOW_UNSELECTED_ITEMS_KEY, ShowUnselectedItems(notSelectedItems));
                rm.SetValue(PARTICLES_KEY, Enumerable.Range(0, notSelectedItems.Count));
            }

            return rm;
        }

        private AbstractAction ShowUnselectedItems(List<int> indexes)
        {
            // Returns a zero-length action when there is no container scene or nothing to reveal.
            if (!(MiniGameEngine.CurrentRound.Scene is ContainerNode scene) || indexes == null || indexes.Count == 0) return new EmptyIntervalAction(0f);

            var cycles = 3;
            var winAllDuration = 850;
            var actions = new List<AbstractIntervalAction>();
            // Cells are dealt round-robin to three effect nodes, and chain i waits 850 * i / 3 ms,
            // which is 0, 283 or 566. With 7 cells, chain 0 takes list positions 0, 3 and 6, chain
            // 1 takes 1 and 4, and chain 2 takes 2 and 5.
            for (var i = 0; i < cycles; i++)
            {
                var boom = scene.BfSearch<ControlNode>($"win_effect_{i}");
                var itemAnimations = GetWinItemAnimation(i, cycles, indexes, scene, boom, winAllDuration);
                // With fewer than three cells, some chains are empty and are left out.
                if (itemAnimations.Any())
                {
                    actions.Add(new SequenceInterval(new EmptyIntervalAction(winAllDuration * i / cycles),
                        new SequenceInterval(itemAnimations)));
                }
            }

            return new ParallelInterval(actions);
        }

        private List<AbstractIntervalAction> GetWinItemAnimation(int startiIndex, int skip, List<int> indexes, ContainerNode scene, ControlNode boom, int animDuration)
        {
            var animations = new List<AbstractIntervalAction>();
            var itemSound = scene.BfSearch<ControlNode>("item_sound");
            for (var i = startiIndex; i < indexes.Count; i += skip)
            {
                var item = scene.BfSearch<ControlNode>($"item_{indexes[i]}");
                var text = scene.BfSearch<ControlNode>($"text_{indexes[i]}");
                var oil = scene.BfSearch<ControlNode>($"oil_{indexes[i]}");
                // Each cell resets the effect, moves it onto the item and silences the item sound.
                // It then fires the win events alongside a wait, so every cell holds for
                // animDuration before the chain moves on.
                animations.Add(new SequenceInterval(
                    new FuncIntervalAction(() => boom.PostStateMachineEvent("default"), true),
                    new FuncIntervalAction(() => boom.TransformModel.Position = item.TransformModel.Position, true),
                    new FuncIntervalAction(() => itemSound.PostStateMachineEvent("off"), true),
                    new ParallelInterval(
                        new EmptyIntervalAction(animDuration),
                        new FuncIntervalAction(() => boom.PostStateMachineEvent("win"), true),
                        new FuncIntervalAction(() => item.PostStateMachineEvent("win"), true),
                        new FuncIntervalAction(() => oil.PostStateMachineEvent("win"), true),
                        new FuncIntervalAction(() => text.PostStateMachineEvent("win_dimmed"), true),
                        new FuncIntervalAction(() => itemSound.PostStateMachineEvent("win"), true))
                ));
            }

            return animations;
        }

        private IEnumerable<IRoundMessage> GetCustomRoundMessage(long totalWin, int selectedValue, int selectionIndex)
        {
            // A pick is spent before its value is known; Picks reports what remains.
            var rm = new RoundMessage(MessageResult.UpdateSelection) { Picks = --_picks, SelectionArgs = GetSelectionArgs(selectionIndex) };
            yield return rm;

            var message = GetRoundMessage(totalWin, _picks, selectedValue, selectionIndex);
            // A negative value grants picks. For example, with 2 picks left and a value of -3,
            // WinPicks is 2, Picks becomes 5, and barrel index 0 is stored before the counter
            // moves to 1.
            if (selectedValue < 0)
            {
                message.SetValue(WIN_PICKS_KEY, _picks);
                _picks -= selectedValue;
                message.Picks = _picks;
                message.Result = MessageResult.ShowMessage;
                // Store current barrel index, then increment it by one
                message.SetValue(BURREL_INDEX_KEY, _barrelIndex++);
            }
            else
            {
                message.Result = MessageResult.ShowUpdate;
            }

            yield return message;
            // The extra-picks message gets a copy that either starts the finish sequence or
            // resumes play, depending on whether the bonus has ended.
            if (message.Result == MessageResult.ShowMessage)
            {
                var p = new RoundMessage(BonusGameState == BonusState.FinishBonus ? MessageResult.ShowStart : MessageResult.ShowNextRound);
                p.InitFromRoundMessage((RoundMessage) message);
                yield return p;
            }
        }
    }
}
