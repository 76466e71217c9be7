/*
 * Runs a progressive pick game in which the player picks two of twelve items per round, and the
 * sum of each pair pushes a progress bar toward a goal value, activating multiplier thresholds on
 * the way. Start or restore data sets the bar maximum, the multiplier thresholds and the goal.
 * Each server response then becomes one pick message; after the second pick of a pair, a chain of
 * messages animates the bar, reports a goal hit if one occurred, and then either re-arms two picks
 * or finishes. The fields _previousAmount, _currentAmount and _currentProgress carry running
 * totals between responses, and _currentProgress advances each time a bar action is built, so
 * actions must be created in the order they will play. Messages come from lazy iterators, so state
 * changes such as clearing the pair happen only as the caller enumerates them.
 */
using TelmeRia.Minigame.MiniGamePluginV3;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Configuration;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Utils;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Minigame.MiniGame154
{
    public class ProgressiveMiniGame154 : MiniGamePluginV3.MiniGamePluginV3
    {
        /// <summary>
        /// Time given to animating an amount equal to the pair's combined level amount; GetTime
        /// scales every other amount linearly from it.
        /// </summary>
        private const int IterationDuration = 5000;

        private const int PickCount = 2;

        private const int ItemsCount = 12;

        /// <summary>
        /// Divisor for durations of amounts past the goal, so the bar moves twice as fast after the
        /// goal.
        /// </summary>
        private const double AccelerationFactor = 2.0;

        private const string Dialog = "dialog";

        private const string ProgressBarAction = "ProgressBar";

        private const string MaxProgressBarValue = "MAX_VALUE";

        private const string GoalIndicator = "goal_indicator";

        private const string GoalValueKey = "GoalValue";

        private const string GoalStateKey = "GoalState";

        private const string DialogStateKey = "DialogState";

        private const string OddMoneyKey = "OddMoney";

        private const string TotalWinFirstKey = "TotalWinFirst";

        private const string TotalWinDurationFirstKey = "TotalWinDurationFirst";

        private const string TotalWinKey = "TotalWin";

        private const string TotalWinDurationKey = "TotalWinDuration";

        private const string ResultStateKey = "ResultState";

        private const string NotCheckedKey = "NotChecked";

        private const string DecrementGoalKey = "DecrementGoal";

        private const string MultiplierIndexKey = "MultiplierIndex";

        private const string TimeKey = "Time";

        private const string NeedState = "need";

        private const string AnotherState = "another";

        private const string ShowBigState = "show_big";

        private const string PickState = "pick";

        /// <summary>
        /// Bar position as a fraction of _maxAmount; GetProgressBarAction moves it to the end of
        /// each action it builds, so the next action starts where the last one ends.
        /// </summary>
        private float _currentProgress;

        private GameComponent _progressBar;

        private GoalItem _goalIndicator;

        private int _maxAmount;

        /// <summary>
        /// Total from completed pairs; it takes the value of _currentAmount only after a pair's
        /// messages have been yielded.
        /// </summary>
        private double _previousAmount;

        private double _currentAmount;

        private List<int> _multipliersAmount;

        /// <summary>
        /// Picks left in the current pair; counts down from PickCount and is reset after a
        /// completed pair unless the game finishes.
        /// </summary>
        private int _picks = PickCount;

        /// <summary>
        /// Picks of the current pair; indexes 0 and 1 are read by the increment and proportion
        /// code, so both must be present once a pair completes.
        /// </summary>
        private readonly ItemsInfo _selectedItems = new ItemsInfo();

        /// <summary>
        /// Multiplier items in start-data order, followed by the goal indicator as the last
        /// element.
        /// </summary>
        private readonly List<IMinigameItem> _items = new List<IMinigameItem>();

        public ProgressiveMiniGame154(IGameService gameService, MinigameStartParams startParams, SlotsGame game, int subGameId = 154)
            : base(subGameId, gameService, startParams, game)
        {
        }

        protected override string GetConfigFileName()
        {
            return "bonus/config1.xml";
        }

        protected override void CreateCore(BonusLevelResponse startGameMessage, MiniGameConfiguration gameConfig, int initialRoundId = 0)
        {
            base.CreateCore(startGameMessage, gameConfig);
            _progressBar = Scene.FindById("progress");
            // Reads _items and _goalIndicator, so they must already have been filled by
            // InitializeGameItems.
            AdditionalInitializeGameItems();
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
        {
            base.InitializeStartMessage(initMessage, bonusMessage);
            // The bar maximum must be set before InitializeGameItems, which passes it to the goal
            // item.
            _maxAmount = (int)bonusMessage.additionalValues[MaxProgressBarValue];
            // On a fresh start the total comes from the bonus amount; the restore path instead
            // rebuilds it from the user choices.
            _previousAmount = bonusMessage.amount;
            InitializeGameItems(bonusMessage);
            initMessage.SetValue(GoalValueKey, _goalIndicator.Value);
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            var startMessage = new RoundMessage(MessageResult.RestoreFreeRound);
            _maxAmount = (int)bonusMessage.additionalValues[MaxProgressBarValue];
            InitializeGameItems(bonusMessage);
            startMessage.SetValue(GoalValueKey, _goalIndicator.Value);

            var userSelections = bonusMessage.additionalIcons?.ToList();
            // No stored selections means nothing has been picked yet, so the round simply starts.
            if (userSelections == null || userSelections.Count == 0)
            {
                RestoreMessages.Add(new RoundMessage(MessageResult.StartBonusRound));
            }
            else if (bonusMessage.userChoices != null && bonusMessage.userChoices.Count != 0)
            {
                // A single selection is an unfinished pair: it is re-added with its amount, and
                // one pick remains.
                if (userSelections.Count == 1)
                {
                    var userSelection = userSelections[0];
                    var itemAmount = bonusMessage.userChoices[0];
                    _selectedItems.Add(new ItemInfo(userSelection, itemAmount));
                    _picks--;
                    RestoreMessages.Add(GetCrystalPickMessage(userSelection, _goalIndicator.Value));
                }
                else
                {
                    // Several selections mean completed pairs, possibly followed by one pending
                    // pick.
                    RestoreMultiplePicks(bonusMessage, userSelections);
                }
            }

            return new NextRoundMessage(0, startMessage)
            {
                PlayStartAnimation = false
            };
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            var userSelection = response.userSelection;
            // Each response carries one pick; its level amount joins the pair, and one pick is
            // used up.
            var itemAmount = (int)response.levelAmount;
            _selectedItems.Add(new ItemInfo(userSelection, itemAmount));
            _picks--;
            yield return GetCrystalPickMessage(response.userSelection, _goalIndicator.Value);
            // The total advances and the bar animation is built only once the pair is complete.
            if (_picks == 0)
            {
                _currentAmount = _previousAmount + _selectedItems.LevelAmount;
                var recvItems = response.icons.Select(amount => (int)amount).ToArray();
                // These messages read _previousAmount and the old goal, so the total and the goal
                // are updated only after they have been yielded.
                foreach (var message in GetCrystalPairPickedMessages(response, recvItems, _goalIndicator.Value))
                {
                    yield return message;
                }

                _previousAmount = _currentAmount;
                _goalIndicator.Value = response.winningSet;
            }

            if (BonusGameState == BonusState.Finish)
            {
                // The closing message is produced only when the base state says the bonus has
                // finished, and it always carries the "win" result state.
                var finalMessage = BonusHelper.GetFinishFormula(response.totalWin, response.multiplayer, (int)response.totalbet);
                var message = GetFinishMessage(response, finalMessage);
                message.SetValue(ResultStateKey, "win");
                yield return new NextRoundMessage(MiniGameEngine.LastRoundIndex, message);
            }
        }

        private void RestoreMultiplePicks(BonusLevelResponse bonusMessage, IList<int> userSelections)
        {
            // An odd selection count means the last pick belongs to an unfinished pair. Example:
            // five selections with choices 100, 200, 50, 150 and 80 give additionalPicks 1. The
            // loop adds 500 to _previousAmount, and 80 is re-added as a pending pick.
            var additionalPicks = userSelections.Count % 2;
            for (var i = 0; i < bonusMessage.userChoices.Count - additionalPicks; i++)
            {
                _previousAmount += bonusMessage.userChoices[i];
            }

            // Built after the sum, so the restore message snaps the bar to the rebuilt total.
            RestoreMessages.Add(GetRestoreMessage(bonusMessage, additionalPicks));
            if (additionalPicks == 1)
            {
                var i = userSelections.Count - additionalPicks;
                var userSelection = userSelections[i];
                var itemAmount = bonusMessage.userChoices[i];
                _selectedItems.Add(new ItemInfo(userSelection, itemAmount));
                _picks--;
                RestoreMessages.Add(GetCrystalPickMessage(userSelection, _goalIndicator.Value));
            }
        }

        private IMessageCore GetRestoreMessage(BonusLevelResponse bonusMessage, int displayPicks)
        {
            var msg = new RoundMessage(MessageResult.RestoreAnim)
            {
                TotalWin = (long)_previousAmount
            };
            // The bar jumps straight to the restored total; for example, 500 out of a maximum of
            // 2000 gives 0.25.
            _currentProgress = (float)(_previousAmount / _maxAmount);
            msg.SetValue(GoalValueKey, _goalIndicator.Value);
            msg.SetValue(GoalStateKey, GetGoalState(bonusMessage));
            msg.SetValue(MultiplierIndexKey, GetMultiplierIndex(_previousAmount));
            // With a pending pick the dialog stays default; otherwise it asks for a new pick.
            msg.SetValue(DialogStateKey, displayPicks == 1 ? "default" : PickState);
            // Captures the value now, so the action sets this position even if _currentProgress
            // changes before the action begins.
            var progressForLambda = _currentProgress;
            var progressAction = new EmptyIntervalAction();
            msg.DynamicActions.Add(ProgressBarAction, progressAction);
            progressAction.Beginning += () => _progressBar.GetNumeric().Value = progressForLambda;
            return msg;
        }

        private IMessageCore GetCrystalPickMessage(int userSelection, int goal)
        {
            var message = new RoundMessage(MessageResult.ItemSelected)
            {
                SelectedValue = userSelection,
                Picks = _picks,
                SelectionArgs = GetSelectionArgs(userSelection)
            };
            // After the last pick of a pair the "need" dialog shows and nothing is left to check.
            // Otherwise the message lists the indexes 0 to 11 not yet chosen; after picking 3, the
            // list holds the other eleven.
            if (message.Picks == 0)
            {
                message.SetValue(DialogStateKey, NeedState);
                message.SetValue(NotCheckedKey, Array.Empty<int>());
            }
            else
            {
                message.SetValue(DialogStateKey, AnotherState);
                message.SetValue(NotCheckedKey, Enumerable.Range(0, ItemsCount).Except(_selectedItems.SelectedIndexes).ToArray());
            }

            // Remaining distance to the goal, measured from the total before this pair.
            message.SetValue(OddMoneyKey, goal - _previousAmount);
            return message;
        }

        private IEnumerable<IMessageCore> GetCrystalPairPickedMessages(BonusLevelResponse response, IEnumerable<int> itemsAmounts, int goal)
        {
            yield return new RoundMessage(MessageResult.PickGameGoesNextDialog);

            // Items whose value lies above the old total and at or below the new one, in ascending
            // order; the goal item is included because it is one of _items.
            var affectedItems = GetActiveItems(_previousAmount, _currentAmount);
            RoundMessage incrementMessage;
            // A goal hit takes precedence; otherwise crossed multipliers are animated one by one;
            // otherwise the bar simply moves by the pair sum.
            if (IsGoalReached(affectedItems))
            {
                incrementMessage = GetGoalWinMessage(affectedItems);
            }
            else if (affectedItems.Count != 0)
            {
                incrementMessage = GetWinMessage(affectedItems);
            }
            else
            {
                incrementMessage = GetWinMessage();
            }

            // Example: goal 1000 and previous 600 give oddMoney 400. A pair totalling 150 gives a
            // decrement of 250 and a time of GetTime(150) = 5000. A pair totalling 500 clamps the
            // decrement to 0 and gives GetTime(400) = 4000.
            var oddMoney = goal - _previousAmount;
            var decrementAmount = (int)(oddMoney - _selectedItems.LevelAmount);
            var goalDecrementAmount = decrementAmount > 0 ? decrementAmount : 0;
            incrementMessage.SetValue(DecrementGoalKey, goalDecrementAmount);
            double finishTime = GetTime(oddMoney - goalDecrementAmount);
            incrementMessage.SetValue(TimeKey, finishTime);
            yield return incrementMessage;
            // A goal raised by the server above the old one adds a multiplier increase message.
            if (response.winningSet > goal)
            {
                yield return new RoundMessage(MessageResult.MultiplierIncrease);
            }

            yield return GetPostSlotWinMessage(itemsAmounts);
            if (BonusGameState != BonusState.Finish)
            {
                // The next round re-arms two picks and shows the response icons as the new item
                // amounts.
                _picks = PickCount;
                var startMsg = new RoundMessage(MessageResult.AutopickSelection)
                {
                    Picks = _picks
                };
                startMsg.SetValue(GoalValueKey, response.winningSet);
                startMsg.SetValue(GoalStateKey, GetGoalState(response));
                startMsg.SelectionArgs = new SelectionEventArgs(itemsAmounts);
                startMsg.SelectionArgs.RestoreDefaults = true;
                yield return startMsg;
            }

            // Runs only once enumeration reaches this point, after every message that reads the
            // pair.
            _selectedItems.Clear();
        }

        private bool IsGoalReached(IList<IMinigameItem> items)
        {
            return items.Contains(_goalIndicator);
        }

        private RoundMessage GetGoalWinMessage(IList<IMinigameItem> items)
        {
            var msg = new RoundMessage(MessageResult.GoalReached);
            // Splits the distance to the goal between the two picks by their share of the pair.
            // Example: goal 1000, previous 600, picks 100 and 300 give oddMoney 400 and proportion
            // 0.25. overallDuration is 5000, the first pick covers 100 over 1250, and the second
            // covers 300 over 3750.
            var proportion = GetProportion();
            var oddMoney = _goalIndicator.Value - _previousAmount;
            double overallDuration = GetTime(oddMoney);
            var firstIteration = (int)(oddMoney * proportion);
            var firstDuration = (int)(overallDuration * proportion);
            SetIncrementData(msg, 0, firstIteration, firstDuration);
            var secondIteration = (int)oddMoney - firstIteration;
            var secondDuration = (int)(overallDuration - firstDuration);
            SetIncrementData(msg, 1, secondIteration, secondDuration);
            var previousAmount = _previousAmount;
            var progressActions = new List<AbstractIntervalAction>();
            // Chains one bar segment to each crossed item and activates the item on arrival; a
            // final segment then reaches the new total.
            foreach (var item in items)
            {
                AddActions(previousAmount, item, progressActions);
                previousAmount = item.Value;
            }

            AddActions(previousAmount, _currentAmount, progressActions);
            msg.DynamicActions.Add(ProgressBarAction, new SequenceInterval(progressActions));
            msg.SetValue(TotalWinFirstKey, _goalIndicator.Value);
            msg.SetValue(TotalWinDurationFirstKey, overallDuration);
            msg.SetValue(TotalWinKey, _currentAmount);
            // Time for the part of the total past the goal, at the accelerated rate.
            double duration = GetTimeAfterGoal(_currentAmount - _goalIndicator.Value);
            msg.SetValue(TotalWinDurationKey, duration);
            return msg;
        }

        /// <summary>
        /// Returns the first pick's share of the pair sum, a/(a+b), through two branches. Example:
        /// 100 and 300 give v = 4 and k = 0.25; 300 and 100 give v = 4 and k = 0.75. It needs both
        /// picks present with nonzero amounts, since each is used as a divisor.
        /// </summary>
        private double GetProportion()
        {
            double k;
            if (_selectedItems[0].LevelAmount < _selectedItems[1].LevelAmount)
            {
                var v = (double)_selectedItems[1].LevelAmount / _selectedItems[0].LevelAmount + 1.0;
                k = 1.0 / v;
            }
            else
            {
                var v = (double)_selectedItems[0].LevelAmount / _selectedItems[1].LevelAmount + 1.0;
                k = 1.0 - 1.0 / v;
            }

            return k;
        }

        /// <summary>
        /// Used when multipliers were crossed but the goal was not; every segment ends at or below
        /// the goal, so all run at normal speed.
        /// </summary>
        private RoundMessage GetWinMessage(IEnumerable<IMinigameItem> items)
        {
            var msg = new RoundMessage(MessageResult.ItemWon);
            SetIncrementData(msg, 0);
            SetIncrementData(msg, 1);
            var previousAmount = _previousAmount;
            var progressActions = new List<AbstractIntervalAction>();
            foreach (var item in items)
            {
                AddActions(previousAmount, item, progressActions);
                previousAmount = item.Value;
            }

            AddActions(previousAmount, _currentAmount, progressActions);
            msg.DynamicActions.Add(ProgressBarAction, new SequenceInterval(progressActions));
            msg.SetValue(TotalWinKey, _currentAmount);
            return msg;
        }

        /// <summary>
        /// Used when no item was crossed: one bar segment covers the whole pair sum over
        /// IterationDuration.
        /// </summary>
        private RoundMessage GetWinMessage()
        {
            var msg = new RoundMessage(MessageResult.ItemWon);
            SetIncrementData(msg, 0);
            SetIncrementData(msg, 1);
            var amount = _selectedItems.LevelAmount;
            var action = GetProgressBarAction(amount, IterationDuration);
            msg.DynamicActions.Add(ProgressBarAction, action);
            msg.SetValue(TotalWinKey, _currentAmount);
            return msg;
        }

        private RoundMessage GetPostSlotWinMessage(IEnumerable<int> itemsAmounts)
        {
            return new RoundMessage(MessageResult.PostSlotWin)
            {
                AllValues = itemsAmounts.OfType<object>().ToArray()
            };
        }

        private void InitializeGameItems(BonusLevelResponse startGameMessage)
        {
            // All values except the last become multiplier thresholds; for example, values 100,
            // 300, 600 and 900 give thresholds 100, 300 and 600. The goal item, built from
            // winningSet, is appended after them.
            _multipliersAmount = startGameMessage.values.Take(startGameMessage.values.Count - 1).ToList();
            foreach (var amount in _multipliersAmount)
            {
                var multiplier = new MultiplierItem(amount);
                _items.Add(multiplier);
            }

            _goalIndicator = new GoalItem(startGameMessage.winningSet, _maxAmount);
            _items.Add(_goalIndicator);
        }

        private void AdditionalInitializeGameItems()
        {
            // Binds the scene nodes multiplier_0, multiplier_1 and so on by their position in
            // _items. Each multiplier also gets the previous item's node, and index 0 gets null
            // because ElementAtOrDefault returns the default for index -1.
            for (var i = 0; i < _items.Count; i++)
            {
                var node = Scene.FindById($"multiplier_{i}");
                if (node != null)
                {
                    var previousItem = (MultiplierItem)_items.ElementAtOrDefault(i - 1);
                    var multiplierItem = (MultiplierItem)_items[i];
                    multiplierItem.Scene = node;
                    multiplierItem.PreviousScene = previousItem?.Scene;
                }
            }

            _goalIndicator.Scene = Scene.FindById(GoalIndicator);
            _goalIndicator.DialogScene = Scene.FindById(Dialog);
        }

        /// <summary>
        /// Linear scale from amount divided by the pair sum times IterationDuration; for example,
        /// 200 out of a 400 pair gives 2500. It needs _selectedItems filled, and the result is
        /// truncated to int.
        /// </summary>
        private int GetTime(double amount)
        {
            return (int)(amount / _selectedItems.LevelAmount * IterationDuration);
        }

        /// <summary>
        /// The result of GetTime divided by AccelerationFactor; for example, 2500 becomes 1250.
        /// </summary>
        private int GetTimeAfterGoal(double amount)
        {
            return (int)(GetTime(amount) / AccelerationFactor);
        }

        private IList<IMinigameItem> GetActiveItems(double previousAmount, double currentAmount)
        {
            return _items.Where(item => previousAmount < item.Value && item.Value <= currentAmount).OrderBy(item => item.Value).ToArray();
        }

        /// <summary>
        /// Goal-hit variant: FirstIncrement is the part of the pick below the goal, and
        /// SecondDuration is the accelerated time for the rest. For example, a pick of 300 with 250
        /// below the goal gives GetTimeAfterGoal(50).
        /// </summary>
        private void SetIncrementData(RoundMessage msg, int itemIndex, int firstIteration, int firstDuration)
        {
            var item = _selectedItems[itemIndex];
            SetIncrementData(msg, itemIndex, item.Id, firstIteration, item.LevelAmount);
            msg.SetValue($"FirstDuration{itemIndex}", firstDuration);
            msg.SetValue($"SecondDuration{itemIndex}", GetTimeAfterGoal(item.LevelAmount - firstIteration));
        }

        /// <summary>
        /// Non-goal variant; the duration is half the time for the pick's amount, halved by integer
        /// division before the conversion to float.
        /// </summary>
        private void SetIncrementData(RoundMessage msg, int itemIndex)
        {
            var item = _selectedItems[itemIndex];
            SetIncrementData(msg, itemIndex, item.Id, item.FirstIteration, item.LevelAmount);
            float duration = GetTime(item.LevelAmount) / 2;
            msg.SetValue($"Duration{itemIndex}", duration);
        }

        /// <summary>
        /// Keys are suffixed with the index, so both picks fit in one message.
        /// </summary>
        private void SetIncrementData(RoundMessage msg, int itemIndex, int id, int firstIteration, int levelAmount)
        {
            msg.SetValue($"Selected{itemIndex}", id);
            msg.SetValue($"FirstIncrement{itemIndex}", firstIteration);
            msg.SetValue($"LevelAmount{itemIndex}", levelAmount);
        }

        /// <summary>
        /// Moves the bar to the item's value, then adds an action that activates the item.
        /// </summary>
        private void AddActions(double from, IMinigameItem item, IList<AbstractIntervalAction> actions)
        {
            AddActions(from, item.Value, actions);
            var activationAction = new FuncIntervalAction(item.Activate, true);
            actions.Add(activationAction);
        }

        private void AddActions(double from, double to, IList<AbstractIntervalAction> actions)
        {
            var iteration = (float)(to - from);
            // Segments ending at or below the goal run at normal speed, and those ending beyond it
            // run accelerated; the comparison truncates the end value to int.
            var duration = (int)to <= _goalIndicator.Value ? GetTime(iteration) : GetTimeAfterGoal(iteration);
            actions.Add(GetProgressBarAction(iteration, duration));
        }

        /// <summary>
        /// Interpolates from the current position to that position plus iteration divided by
        /// _maxAmount, then stores the end value. Example: at 0.3 with a maximum of 2000 and an
        /// iteration of 200, the action ends at 0.4.
        /// </summary>
        private AbstractIntervalAction GetProgressBarAction(float iteration, int duration)
        {
            var currentProgress = _currentProgress + iteration / _maxAmount;
            var action = new InterpolateIntervalAction<float>().WithParameters(
                duration,
                _currentProgress,
                currentProgress,
                MathHelper.LinearInterpolation);
            // Each interpolated value is written to the bar as the action plays.
            action.ValueChange += x => _progressBar.GetNumeric().Value = x;
            _currentProgress = currentProgress;
            return action;
        }

        private string GetGoalState(BonusLevelResponse bonusMessage)
        {
            // A goal at or above the bar maximum switches to the show_big state.
            if (bonusMessage.winningSet < _maxAmount)
            {
                return "default";
            }

            return ShowBigState;
        }

        private int GetMultiplierIndex(double amount)
        {
            // Index of the last threshold not above the amount, or -1 if there is none; thresholds
            // 100, 300 and 600 with amount 350 give 1.
            return _multipliersAmount.FindLastIndex(item => item <= amount);
        }
    }
}
