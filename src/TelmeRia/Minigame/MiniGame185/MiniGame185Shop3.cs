/*
 * Runs a two-pick bonus round in which each pair of picks adds amounts to a running total that
 * fills a progress bar toward a goal, passing multiplier thresholds on the way. Server responses
 * are turned into a queued sequence of round messages: a pick message per selection, then for a
 * completed pair a reveal, a goal-win or lose increment with progress-bar animations, a
 * post-result message and, unless the bonus is done, a reset for the next pair. The running
 * totals, the pending selections and the bar position queued so far are kept in fields across
 * calls. Progress-bar actions are built in advance, each starting where the previously built one
 * ends, so they have to be built in playback order. Saved sessions are rebuilt from the selections
 * and amounts stored in the bonus message.
 */
using System; 
using System.Collections.Generic;
using System.Linq;
using ZALVETIA.Common.UI.AssetCore;
using TelmeRia.Minigame.MiniGame154;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Shared;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Configuration;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Utils;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using MultiplierItem = TelmeRia.Minigame.MiniGame154.MultiplierItem;

namespace TelmeRia.Minigame.MiniGame185
{
    public class MiniGame185Shop3 : MiniGamePluginV3.MiniGamePluginV3
    {
        /// <summary>
        /// Duration given to a climb equal to the pair's whole LevelAmount; GetTime scales every
        /// other climb against it.
        /// </summary>
        private const int IterationDuration = 5000;
        private const int PickCount = 2;
        private const int ItemsCount = 12;
        /// <summary>
        /// Divisor that speeds up the part of the bar animation above the goal.
        /// </summary>
        private const double AccelerationFactor = 2;
        private const string Dialog = "dialog";
        private const string ProgressBarAction = "ProgressBar";
        private const string MaxProgressBarValue = "MAX_VALUE";
        private const string GoalIndicator = "goal_indicator";
        private const string MainSoundId = "main_snd";
        private const string MuteEventId = "mute";
        private const string GoalValueKey = "GoalValue";
        private const string DialogStateKey = "DialogState";
        private const string OddMoneyKey = "OddMoney";
        private const string TotalWinFirstKey = "TotalWinFirst";
        private const string TotalWinDurationFirstKey = "TotalWinDurationFirst";
        private const string TotalWinKey = "TotalWin";
        private const string TotalWinDurationKey = "TotalWinDuration";
        private const string ResultStateKey = "ResultState";
        private const string DecrementGoalKey = "DecrementGoal";
        private const string MultiplierIndexKey = "MultiplierIndex";
        private const string MuteActionKey = "MuteAction";
        private const string TimeKey = "Time";
        private const string NeedState = "need";
        private const string AnotherState = "another";
        private const string PickState = "pick";
        private const string PickAnotherState = "another";
        /// <summary>
        /// Goal values sent to the UI are capped at this value by GetTargetGoalValue.
        /// </summary>
        private const int MaxUiGoalElementValue = 500;

        /// <summary>
        /// Bar fraction where the next built progress action starts; each GetProgressBarAction call
        /// moves it forward.
        /// </summary>
        private float _currentProgress;
        /// <summary>
        /// Picks left in the current pair; set back to PickCount once a pair has been handled.
        /// </summary>
        private int _picks = PickCount;
        private ProgressBarNode _progressBar;
        private GoalItem _goalIndicator;
        /// <summary>
        /// Amount that maps to a full progress bar, read from MAX_VALUE in the bonus message.
        /// </summary>
        private int _maxAmount;
        /// <summary>
        /// Total banked before the current pair; _currentAmount is that total plus the pair's
        /// picks.
        /// </summary>
        private double _previousAmount;
        private double _currentAmount;
        /// <summary>
        /// Multiplier thresholds from the bonus message, in message order; GetMultiplierIndex
        /// searches them.
        /// </summary>
        private List<int> _multipliersAmount;

        /// <summary>
        /// Picks made in the current pair; cleared at the end of GetCrystalPairPickedMessages.
        /// </summary>
        private readonly ItemsInfo _selectedItems = new ItemsInfo();
        private readonly List<IMinigameItem> _items = new List<IMinigameItem>();

        public MiniGame185Shop3(IGameService gameService, MinigameStartParams startParams, SlotsGame game, int subGameId = 185)
            : base(subGameId, gameService, startParams, game)
        {
        }

        protected override string GetConfigFileName() => "bonus/config1.xml";

        protected override void CreateCore(BonusLevelResponse startGameMessage, MiniGameConfiguration gameConfig, int initialRoundId = 0)
        {
            base.CreateCore(startGameMessage, gameConfig, initialRoundId);
            // The bar node is looked up before any progress action is built, because those actions
            // write to it.
            _progressBar = Scene.FindById<ProgressBarNode>("progress");
            // Binds scene nodes to items that InitializeGameItems created; _goalIndicator must
            // already exist here or the call throws.
            AdditionalInitializeGameItems();
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
        {
            initMessage.Picks = PickCount;
            base.InitializeStartMessage(initMessage, bonusMessage);
            // The value is cast straight to int, so MAX_VALUE has to be stored as a boxed int.
            _maxAmount = (int)((Dictionary<string, object>)bonusMessage.additionalValues)[MaxProgressBarValue];
            _previousAmount = bonusMessage.amount;
            InitializeGameItems(bonusMessage);
            // The goal shown to the UI is capped at 500; the uncapped value stays in
            // _goalIndicator.
            initMessage.SetValue(GoalValueKey, GetTargetGoalValue(_goalIndicator.Value));
        }

        /// <summary>
        /// Rebuilds a saved session. With no stored selections a plain pick round is queued. With
        /// selections but no stored amounts only the initial message is returned. A single
        /// selection is replayed as a pending pick, and more than one is handled by
        /// RestoreMultiplePicks.
        /// </summary>
        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            _maxAmount = (int)((Dictionary<string, object>)bonusMessage.additionalValues)[MaxProgressBarValue];
            InitializeGameItems(bonusMessage);
            var initRound = new RoundMessage(MessageResult.RestoreSave);
            initRound.SetValue(GoalValueKey, GetTargetGoalValue(_goalIndicator.Value));
            var userSelections = bonusMessage.additionalIcons?.ToList();
            if (userSelections == null || userSelections.Count == 0)
            {
                RestoreMessages.Add(new RoundMessage(MessageResult.pick));
            }
            else
            {
                if (!(bonusMessage.userChoices is { Count: > 0 })) return new NextRoundMessage(0, initRound)
                {
                    PlayStartAnimation = false,
                };
                if (userSelections.Count == 1)
                {
                    var selectedId = userSelections[0];
                    var levelAmount = bonusMessage.userChoices[0];
                    _selectedItems.Add(new ItemInfo(selectedId, levelAmount));
                    // The restored pick counts against the current pair, so only one pick is left.
                    _picks--;
                    RestoreMessages.Add(GetCrystalPickMessage(selectedId, _goalIndicator.Value));
                }
                else
                {
                    RestoreMultiplePicks(bonusMessage, userSelections);
                }
            }
            return new NextRoundMessage(0, initRound)
            {
                PlayStartAnimation = false,
            };
        }

        /// <summary>
        /// Runs lazily as an iterator, so selections, pick counts and totals change only as the
        /// caller enumerates the messages.
        /// </summary>
        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            var userSelection = response.userSelection;
            var itemAmount = (int) response.levelAmount;
            _selectedItems.Add(new ItemInfo(userSelection, itemAmount));
            _picks--;
            yield return GetCrystalPickMessage(response.userSelection, _goalIndicator.Value);
            if (_picks == 0)
            {
                // Example: 150 banked and picks of 10 and 30 give a current amount of 190.
                _currentAmount = _previousAmount + _selectedItems.LevelAmount;
                var itemsAmounts = response.icons.Select(amount => (int) amount).ToArray();
                // The pair messages are enumerated here, before _previousAmount and the goal
                // change, because they use the old values.
                foreach (var msg in GetCrystalPairPickedMessages(response, itemsAmounts, _goalIndicator.Value))
                    yield return msg;
                _previousAmount = _currentAmount;
                // The goal for the next pair comes from the response's winningSet.
                _goalIndicator.Value = response.winningSet;
            }
            if (BonusGameState == BonusState.Done)
            {
                var finishFormula = BonusHelper.GetFinishFormula(response.totalWin, response.multiplayer, (int) response.totalbet);
                var roundMessage = GetFinishMessage(response, finishFormula);
                yield return new NextRoundMessage(MiniGameEngine.LastRoundIndex, roundMessage);
            }
        }

        protected override IRoundMessage GetFinishMessage(BonusLevelResponse response, string formula = null)
        {
            var msg = base.GetFinishMessage(response, formula);
            msg.SetValue(ResultStateKey, GetJackpotMessageType(response.jackpot));
            return msg;
        }

        /// <summary>
        /// Maps the jackpot code to a result state: 1 is "major", 2 is "mega" and any other value
        /// is "default".
        /// </summary>
        private string GetJackpotMessageType(int jackpot)
        {
            var messageType = "default";
            if (jackpot == 1) messageType = "major";
            else if (jackpot == 2) messageType = "mega";
            return messageType;
        }

        /// <summary>
        /// Completed pairs are banked into _previousAmount, and an odd trailing selection is
        /// replayed as a pending pick. Example: selections [3,7,5] with choices [10,20,5] give
        /// isOdd 1, so 30 is banked and selection 5 with amount 5 becomes the pending pick, leaving
        /// one pick.
        /// </summary>
        private void RestoreMultiplePicks(BonusLevelResponse bonusMessage, IList<int> userSelections)
        {
            var isOdd = userSelections.Count % 2;
            for (var i = 0; i < bonusMessage.userChoices.Count - isOdd; i++)
            {
                _previousAmount += bonusMessage.userChoices[i];
            }
            // The restore message reads _previousAmount, so the loop above must bank the amounts
            // first.
            RestoreMessages.Add(GetRestoreMessage(bonusMessage, isOdd));
            if (isOdd != 1) return;
            var oddIndex = userSelections.Count - isOdd;
            var selectedId = userSelections[oddIndex];
            var levelAmount = bonusMessage.userChoices[oddIndex];
            _selectedItems.Add(new ItemInfo(selectedId, levelAmount));
            _picks--;
            RestoreMessages.Add(GetCrystalPickMessage(selectedId, _goalIndicator.Value));
        }

        /// <summary>
        /// Builds a zero-length action that puts the bar straight at _previousAmount / _maxAmount,
        /// for example 150 / 600 gives 0.25. It also sets _currentProgress there, so later
        /// animations start from the restored position.
        /// </summary>
        private IMessageCore GetRestoreMessage(BonusLevelResponse bonusMessage, int displayPicks)
        {
            var msg = new RoundMessage(MessageResult.ProgressRestoreState)
            {
                TotalWin = (long) _previousAmount
            };
            msg.SetValue(GoalValueKey, GetTargetGoalValue(_goalIndicator.Value));
            msg.SetValue(MultiplierIndexKey, GetMultiplierIndex(_previousAmount));
            msg.SetValue(DialogStateKey, displayPicks == 1 ? AnotherState : PickState);
            // The local copy is what the lambda captures, so later changes to the _currentProgress
            // field do not move this restored position.
            var currentProgress = _currentProgress = (float) (_previousAmount / _maxAmount);
            var progressAction = new EmptyIntervalAction(0);
            progressAction.Beginning += () =>
            {
                _progressBar.Numeric.Value = currentProgress; 
            };
            msg.DynamicActions.Add(ProgressBarAction, progressAction);
            return msg;
        }

        /// <summary>
        /// Builds the message for one pick. The dialog asks for another pick while picks remain and
        /// shows "need" once the pair is complete.
        /// </summary>
        private IMessageCore GetCrystalPickMessage(int userSelection, int goal)
        {
            var msg = new RoundMessage(MessageResult.Pick) 
            { 
                SelectedValue = userSelection,
                Picks = _picks,
                SelectionArgs = GetSelectionArgs(userSelection),
            };
            if (msg.Picks == 0)
            {
                msg.SetValue(DialogStateKey, NeedState);
            }
            else
            {
                msg.SetValue(DialogStateKey, AnotherState);
                // Lists every index from 0 to 11 that has not been picked in this pair.
                msg.SelectionArgs.RestoredIndex.AddRange(Enumerable.Range(0, ItemsCount).Except(_selectedItems.SelectedIndexes));
            }
            // Amount still missing from the goal before this pair counts. Example: goal 200 and
            // 150 banked give 50.
            msg.SetValue(OddMoneyKey, goal - _previousAmount);
            return msg;
        }

        /// <summary>
        /// Splits the revealed values by position: indexes picked in this pair go to selectedValues
        /// and all others to notSelectedValues.
        /// </summary>
        private void SeparateValues(IReadOnlyList<long> itemValues, out List<long> selectedValues, out List<long> notSelectedValues)
        {
            selectedValues = new List<long>();
            notSelectedValues = new List<long>();
            for (var i = 0; i < itemValues.Count; i++)
            {
                if (_selectedItems.SelectedIndexes.Contains(i))
                {
                    selectedValues.Add(itemValues[i]);
                }
                else
                {
                    notSelectedValues.Add(itemValues[i]);  
                }
            }
        }

        /// <summary>
        /// Yields, in order, the reveal, the increment animation, the post-result message and,
        /// while the bonus continues, a reset for the next pair. The pending selections are cleared
        /// only after the last message has been enumerated.
        /// </summary>
        private IEnumerable<IMessageCore> GetCrystalPairPickedMessages(BonusLevelResponse response, IReadOnlyList<int> itemsAmounts, int goal)
        {
            SeparateValues(response.icons, out var selectedValues, out var notSelectedValues);
            
            var crystalPickedMsg = new RoundMessage(MessageResult.MultiPick);
            crystalPickedMsg.SetValue("SelectedValues", selectedValues);
            crystalPickedMsg.SetValue("NotSelectedValues", notSelectedValues);
            yield return crystalPickedMsg;
            
            // Multipliers whose thresholds fall in the range from just above _previousAmount up to
            // and including _currentAmount, lowest first.
            var activeItems = GetActiveItems(_previousAmount, _currentAmount);
            // A goal win needs the new total to be strictly above the goal; exactly reaching it
            // counts as a lose.
            var incrementMsg = _currentAmount > goal ? GetGoalWinMessage(activeItems) : 
                activeItems.Any() ? GetLoseMessage(activeItems) : GetLoseMessage();
            var decrementGoal = goal - _previousAmount;
            // Part of the gap to the goal still left after this pair, clamped at zero. Example:
            // goal 200, 150 banked and picks summing 30 give a gap of 50, leaving 20, and a time
            // of GetTime(30) = 5000.
            var decrementAmount = (int) (decrementGoal - _selectedItems.LevelAmount);
            var decrementValue = decrementAmount > 0 ? decrementAmount : 0;
            incrementMsg.SetValue(DecrementGoalKey, decrementValue);
            double decrementTime = GetTime(decrementGoal - decrementValue);
            incrementMsg.SetValue(TimeKey, decrementTime);
            yield return incrementMsg;
            var closingMainGameScene = BonusGameState == BonusState.Done;
            yield return GetPostSlotWinMessage(itemsAmounts, closingMainGameScene);
            
            if(!closingMainGameScene)
            {
                // The pick count is reset before the reset message is built, so the message
                // carries a full pair.
                _picks = PickCount;
                var pickCleaningMsg = new RoundMessage(MessageResult.RestorePicks)
                {
                    Picks = _picks
                };
                // Uses the response's new goal, because _goalIndicator is updated only after this
                // iterator has finished.
                pickCleaningMsg.SetValue(GoalValueKey, GetTargetGoalValue(response.winningSet));
                
                pickCleaningMsg.SelectionArgs = new SelectionEventArgs(itemsAmounts, -1)
                {
                    RestoreDefaults = true,
                };
                // The indexes are copied into a new list here because _selectedItems is cleared at
                // the end of this method.
                var selectedIds = new List<int>(_selectedItems.SelectedIndexes);
                pickCleaningMsg.SetValue("selectedIds", selectedIds);
                // ToList evaluates the lazy Except now, before the selections are cleared.
                var notSelectedIds = Enumerable.Range(0, ItemsCount).Except(_selectedItems.SelectedIndexes).ToList();
                pickCleaningMsg.SetValue("notSelectedIds", notSelectedIds);

                yield return pickCleaningMsg;
            }
            _selectedItems.Clear();
        }

        /// <summary>
        /// Splits the climb to the goal between the two picks in proportion to their amounts,
        /// timing each part at normal speed and the rest of each pick at the faster after-goal
        /// speed. The bar animation is chained through every crossed multiplier to the final total.
        /// </summary>
        private RoundMessage GetGoalWinMessage(IList<IMinigameItem> items)
        {
            var msg = new RoundMessage(MessageResult.GoalWin);
            // Share of the first pick. Example: picks of 10 and 30 give 0.25, so a gap of 40
            // splits into 10 and 30.
            var proportion = GetProportion();
            var availableAmount = _goalIndicator.Value - _previousAmount;
            double availableTime = GetTime(availableAmount);
            
            var firstIteration = (int) (availableAmount * proportion);
            var firstDuration = (int) (availableTime * proportion);
            SetIncrementData(msg, 0, firstIteration, firstDuration);

            // The second part takes the rest of the gap, so both parts always add up to the whole
            // truncated gap.
            var secondIteration = (int) availableAmount - firstIteration;
            var secondDuration = (int) (availableTime - firstDuration);
            SetIncrementData(msg, 1, secondIteration, secondDuration);
            
            var from = _previousAmount;
            var actions = new List<AbstractIntervalAction>();
            foreach (var item in items)
            {
                AddActions(from, item, actions);
                from = item.Value;
            }
            AddActions(from, _currentAmount, actions);
            msg.DynamicActions.Add(ProgressBarAction, new SequenceInterval(actions));
            
            msg.SetValue(TotalWinFirstKey, _goalIndicator.Value);
            msg.SetValue(TotalWinDurationFirstKey, availableTime);
            msg.SetValue(TotalWinKey, _currentAmount);
            // The climb above the goal is timed at the accelerated rate.
            double totalTimeAfterGoal = GetTimeAfterGoal(_currentAmount - _goalIndicator.Value);
            msg.SetValue(TotalWinDurationKey, totalTimeAfterGoal);
            return msg;
        }

        /// <summary>
        /// Returns a0/(a0+a1), where a0 and a1 are the two picks' amounts; both branches reduce to
        /// this formula. Example: a0 = 30 and a1 = 10 give 1 - 1/4 = 0.75. Needs exactly two
        /// selections to be present.
        /// </summary>
        private double GetProportion()
        {
            double proportion;
            if (_selectedItems[0].LevelAmount < _selectedItems[1].LevelAmount)
            {
                var increment = 1d * _selectedItems[1].LevelAmount / _selectedItems[0].LevelAmount + 1;
                proportion = 1 / increment;
            }
            else
            {
                var increment = 1d * _selectedItems[0].LevelAmount / _selectedItems[1].LevelAmount + 1;
                proportion = 1 - (1 / increment);
            }
            return proportion;
        }

        /// <summary>
        /// Lose increment used when multipliers were crossed. The bar is chained through each
        /// crossed threshold, activating each one, up to the new total.
        /// </summary>
        private RoundMessage GetLoseMessage(IEnumerable<IMinigameItem> items)
        {
            var msg = new RoundMessage(MessageResult.LoseWin);
            SetIncrementData(msg, 0);
            SetIncrementData(msg, 1);
            var from = _previousAmount;
            var actions = new List<AbstractIntervalAction>();
            foreach (var item in items)
            {
                AddActions(from, item, actions);
                from = item.Value;
            }
            AddActions(from, _currentAmount, actions);
            msg.DynamicActions.Add(ProgressBarAction, new SequenceInterval(actions));
            msg.SetValue(TotalWinKey, _currentAmount);
            return msg;
        }

        /// <summary>
        /// Lose increment with no multipliers crossed: one bar segment for the pair's amount over
        /// the full IterationDuration, which equals GetTime(LevelAmount).
        /// </summary>
        private RoundMessage GetLoseMessage()
        {
            var msg = new RoundMessage(MessageResult.LoseWin);
            SetIncrementData(msg, 0);
            SetIncrementData(msg, 1);
            var iteration = _selectedItems.LevelAmount;
            var action = GetProgressBarAction(iteration, IterationDuration);
            msg.DynamicActions.Add(ProgressBarAction, action);
            msg.SetValue(TotalWinKey, _currentAmount);
            return msg;
        }
        
        /// <summary>
        /// Always sets MuteActionKey: on the closing round it posts the mute event to the main
        /// sound node, and otherwise it uses a zero-length no-op.
        /// </summary>
        private RoundMessage GetPostSlotWinMessage(IEnumerable<int> itemsAmounts, bool shouldMute)
        {
            var msg = new RoundMessage(MessageResult.PostSlotResult)
            {
                AllValues = itemsAmounts.OfType<object>().ToArray()
            };

            if (shouldMute)
            {
                msg.DynamicActions.Add(MuteActionKey,
                    new FuncIntervalAction(
                        () =>
                        {
                            var mainSound = MiniGameEngine.CurrentRound.Scene.FindById(MainSoundId);
                            mainSound.PostStateMachineEvent(MuteEventId);
                        }, true));
            }
            else
            {
                msg.DynamicActions.Add(MuteActionKey, new EmptyIntervalAction(0));
            }
            return msg;
        }

        /// <summary>
        /// Wraps each threshold in a MultiplierItem and appends it to _items. The goal item needs
        /// _maxAmount, so that value must be read first.
        /// </summary>
        private void InitializeGameItems(BonusLevelResponse startGameMessage)
        {
            _multipliersAmount = new List<int>(startGameMessage.values);
            _items.AddRange(_multipliersAmount.Select(x => new MultiplierItem(x)));
            _goalIndicator = new GoalItem(startGameMessage.winningSet, _maxAmount);
        }

        /// <summary>
        /// Links each multiplier item to its scene node multiplier_i and to the node of the item
        /// before it. The first item gets a null previous node, because ElementAtOrDefault(-1)
        /// returns null. Items without a matching node are skipped.
        /// </summary>
        private void AdditionalInitializeGameItems()
        {
            for (var i = 0; i < _items.Count; i++)
            {
                var sceneItem = Scene.FindById<ControlNode>($"multiplier_{i}");
                if (sceneItem is null) continue;
                var previousItem = _items.ElementAtOrDefault(i - 1) as MultiplierItem;
                var currentItem = (MultiplierItem) _items[i];
                currentItem.Scene = sceneItem;
                currentItem.PreviousScene = previousItem?.Scene;
            }
            _goalIndicator.Scene = Scene.FindById<ContainerNode>(GoalIndicator);
            _goalIndicator.DialogScene = Scene.FindById<ControlNode>(Dialog);
        }

        /// <summary>
        /// Time is proportional to the amount's share of the pair's LevelAmount. Example: 30 out of
        /// 60 gives 2500.
        /// </summary>
        private int GetTime(double amount) => (int) (amount / _selectedItems.LevelAmount * IterationDuration);

        /// <summary>
        /// Same as GetTime but divided by AccelerationFactor, so the part above the goal plays
        /// twice as fast.
        /// </summary>
        private int GetTimeAfterGoal(double amount) => (int) (GetTime(amount) / AccelerationFactor);

        private IList<IMinigameItem> GetActiveItems(double previousAmount, double currentAmount) =>
            _items.Where(item => previousAmount < item.Value && item.Value <= currentAmount).OrderBy(item => item.Value).ToArray();

        /// <summary>
        /// Goal-win variant: stores the pick's share below the goal and its duration, then gives
        /// the rest of that pick's amount the accelerated after-goal time.
        /// </summary>
        private void SetIncrementData(RoundMessage msg, int itemIndex, int firstIteration, int firstDuration)
        {
            var item = _selectedItems[itemIndex];
            SetIncrementData(msg, itemIndex, item.Id, firstIteration, item.LevelAmount);
            msg.SetValue($"FirstDuration{itemIndex}", firstDuration);
            // Example: a pick of 30 with 10 spent below the goal leaves 20 to animate at the
            // faster rate.
            var secondTime = GetTimeAfterGoal(item.LevelAmount - firstIteration);
            msg.SetValue($"SecondDuration{itemIndex}", secondTime);
        }

        private void SetIncrementData(RoundMessage msg, int itemIndex)
        {
            var item = _selectedItems[itemIndex];
            SetIncrementData(msg, itemIndex, item.Id, item.FirstIteration, item.LevelAmount);
            // Lose variant: each pick gets half the time its own amount would take and is stored
            // as a float.
            var duration = GetTime(item.LevelAmount) / 2f;
            msg.SetValue($"Duration{itemIndex}", duration);
        }

        private void SetIncrementData(RoundMessage msg, int itemIndex, int id, int firstIteration, int levelAmount)
        {
            msg.SetValue($"Selected{itemIndex}", id);
            msg.SetValue($"FirstIncrement{itemIndex}", firstIteration);
            msg.SetValue($"LevelAmount{itemIndex}", levelAmount);
        }

        /// <summary>
        /// Animates up to the item's threshold and then activates the item, in that order within
        /// the sequence.
        /// </summary>
        private void AddActions(double from, IMinigameItem item, IList<AbstractIntervalAction> actions)
        {
            AddActions(from, item.Value, actions);
            actions.Add(new FuncIntervalAction(item.Activate, true));
        }

        private void AddActions(double from, double to, IList<AbstractIntervalAction> actions)
        {
            var iteration = (float) (to - from);
            var itemAmount = (int) to;
            // The speed depends only on where the segment ends. Example: with goal 200, a segment
            // from 150 to 210 runs entirely at the accelerated rate.
            var duration = itemAmount <= _goalIndicator.Value ? GetTime(iteration) : GetTimeAfterGoal(iteration);
            actions.Add(GetProgressBarAction(iteration, duration));
        }

        /// <summary>
        /// Builds an interpolation from _currentProgress to iteration / _maxAmount beyond it and
        /// moves _currentProgress to the end point when built rather than when played. Actions
        /// therefore have to be built in the order they play.
        /// </summary>
        private AbstractIntervalAction GetProgressBarAction(float iteration, int duration)
        {
            var to = _currentProgress + iteration / _maxAmount;
            var action = new InterpolateIntervalAction<float>()
                .WithParameters(duration, _currentProgress, to, MathHelper.LinearInterpolation);
            action.ValueChange += progress => { _progressBar.Numeric.Value = progress; };
            _currentProgress = to;
            return action;
        }
        
        /// <summary>
        /// Index of the last threshold less than or equal to the amount, or -1 if there is none.
        /// Example: [50,100,200] with 120 gives 1.
        /// </summary>
        private int GetMultiplierIndex(double amount) => _multipliersAmount.FindLastIndex(item => item <= amount);
        private int GetTargetGoalValue(int goalValue) => goalValue >= MaxUiGoalElementValue ? MaxUiGoalElementValue : goalValue;
    }
}
