/*
 * Drives the Slot184 progress panel in the scene: per-stage counters, padlocks, and the key and
 * stage-change animations. InitProgresses lays out the counters and padlocks for a stage from a
 * value list. IncrementProgressesAsync builds actions for each collected reel icon: it swaps the
 * icon, flies a stone to its counter, bumps and fills the counter, and opens a padlock with the
 * key animation on completion. ActionLauncher then plays these actions. _progressiveValueList and
 * _alreadyCompletedItems carry state between these paths. On a stage change, or when the stage-2
 * counter completes, it awaits the event-driven stage and symbol-upgrade animations and
 * reinitialises the counters. Initialize must run first, because it finds the scene nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.Slot.Slot184.Events;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Entities;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.Components;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils;
using Index = Monosyne.Entities.Index;

#pragma warning disable 67

namespace TelmeRia.Slot.Slot.Slot184.Progressive
{
    internal class Slot184ProgressPanelView : ProgressPanelView
    {
        private const string CompleteStateId = "complete";
        private const string StoneParticleId = "stone_particle";
        private const string KeyStage3Id = "key_stage_3";
        private const string ProgressBarKeyId = "progress_bar_key";
        private const string ProgressIconPatternId = "progress_icon_{0}";
        private const string CollectHolderPatternId = "collect_{0}_holder";
        private const string ProgressBarMaxHolderId = "progress_bar_max_holder";
        private const string MaxFillProgressHolderId = "progress_panel_fill_max_holder";

        private readonly Slot184Config _config;
        /// <summary>
        /// Offset added to a reel icon's middle position, so the stone starts 30 units along X and
        /// -30 along Y from it.
        /// </summary>
        private readonly Vector2D _correctFireBallPosition = new Vector2D(30, -30);
        private readonly List<BitmapTextNode> _progressTextCollectionList = new List<BitmapTextNode>();

        private ReelEngine _reelEngine;
        private SpinResult _spinResult;
        /// <summary>
        /// One count per counter of the current stage. It is incremented while the action list is
        /// built, before anything plays, so later checks in the same spin already see the new
        /// count.
        /// </summary>
        private List<int> _progressiveValueList;
        private ControlNode _boy;
        private ControlNode _tiger;
        private ControlNode _ring;
        private ControlNode _backGround;
        private ControlNode _flyingStone;
        private ControlNode _mainKeyAnimation;
        private ControlNode _fadeOutAnimation;
        private ControlNode _progressBarKey;
        private AbstractNode _progressBarMaxPoint;
        private Index _drawableIndex;
        /// <summary>
        /// Set for the current spin; with _spinResult it makes the icon lookups use the previous
        /// stage's config through CorrectStage.
        /// </summary>
        private bool _isStateChanged;
        private List<ControlNode> _progressIconsList = new List<ControlNode>();
        private List<AbstractNode> _flyingStonesDestinationHoldersList = new List<AbstractNode>();
        private List<ControlNode> _padLockList = new List<ControlNode>();
        /// <summary>
        /// One flag per counter. The number of true flags is the index of the next padlock to open,
        /// so padlocks open in index order whichever counter completes.
        /// </summary>
        private bool[] _alreadyCompletedItems = new bool[3];

        public Slot184ProgressPanelView(IEventAggregator eventAggregator, Slot184Config config, string progressPanelName)
            : base(eventAggregator)
        {
            _config = config;
            WithSkipAnimation();
            WithName(progressPanelName);
        }

        public override void Initialize(ProgressPanelViewParameters parameters)
        {
            base.Initialize(parameters);

            _reelEngine = MachineEnvironment.ReelEngine;
            _drawableIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);

            var slotScene = MachineEnvironment.SlotScene;
            _boy = slotScene.FindById<ControlNode>($"icon_{0}");
            _tiger = slotScene.FindById<ControlNode>($"icon_{1}");
            _ring = slotScene.FindById<ControlNode>($"icon_{2}");
            _flyingStone = slotScene.FindById<ControlNode>(StoneParticleId);
            _backGround = slotScene.FindById<ControlNode>("bg");
            _fadeOutAnimation = slotScene.FindById<ControlNode>("blackout");
            _mainKeyAnimation = slotScene.FindById<ControlNode>("key");
            _progressBarKey = Panel.FindById<ControlNode>(ProgressBarKeyId);
            _progressBarMaxPoint = Panel.FindById<AbstractNode>(ProgressBarMaxHolderId);
            _flyingStonesDestinationHoldersList = Panel.FindAllByPattern<AbstractNode>(CollectHolderPatternId).ToList();
            _padLockList = Panel.FindAllByPattern<ControlNode>("lock_{0}").ToList();

            ActionLauncher = new ActionLauncher(parameters.FramePulse);
        }

        private void InitProgressiveIconsList(int gameStage)
        {
            _progressTextCollectionList.Clear();
            _progressIconsList = Panel.FindAllByPattern<ControlNode>(ProgressIconPatternId).ToList();
            // Stage 2 drops the first three icons, so index 0 of both lists is then the first icon
            // after them.
            if (gameStage == 2)
            {
                _progressIconsList.RemoveRange(0, 3);
            }

            foreach (var node in _progressIconsList)
            {
                _progressTextCollectionList.Add(node.FindByType<BitmapTextNode>().First());
            }
        }

        public void InitProgresses(List<int> valueList, int gameStage, bool onInitialize = false)
        {
            var sizeList = _config.ProgressAmountMap[gameStage];

            // At stage 2 a full first counter is shown as 0, so the bar restarts empty; this
            // writes into the caller's list.
            if (gameStage == 2 && IsProgressCompleted(valueList[0], sizeList[0]))
            {
                valueList[0] = 0;
            }

            InitProgressiveIconsList(gameStage);
            ChangeGameStage(gameStage);
            
            _progressiveValueList = new List<int>();
            // valueList needs at least as many entries as the size list. Example with all flags
            // false, values [5,2,5] and sizes [5,5,5]: index 0 completes and opens lock 0, index 1
            // sets lock 1 to default, and index 2 completes and, with one flag set, opens lock 1.
            for (var i = 0; i < sizeList.Count; i++)
            {
                var value = valueList[i];
                var size = sizeList[i];

                if (IsProgressCompleted(value, size))
                {
                    var padLockIdToOpen = GetPadLockIdToOpen();
                    // On initialize the lock jumps straight to its completed state; otherwise it
                    // plays the opening animation.
                    _padLockList[padLockIdToOpen].PostStateMachineEvent(onInitialize ? CompleteStateId : "anim");
                    _alreadyCompletedItems[i] = true;
                }
                else
                {
                    _padLockList[i].PostStateMachineEvent("default");
                    _alreadyCompletedItems[i] = false;
                }

                _progressiveValueList.Add(value);
                _progressTextCollectionList[i].TextRenderer.Text = $"{value}/{size}";
                SetProgressiveFullness(value, size, _progressIconsList[i], gameStage);
            }
        }

        private bool IsProgressCompleted(int value, int size)
        {
            return value == size;
        }

        private int GetPadLockIdToOpen()
        {
            // Counting true flags gives the next lock because locks open in order: flags
            // [true,false,true] return 2.
            return _alreadyCompletedItems.Count(x => x); //return first empty index
        }

        public void ChangeGameStage(int gameStage)
        {
            // Stages 0 and 1 switch the three scene icons; stage 2 switches the panel itself
            // instead.
            if (gameStage < 2)
            {
                var machineStateId = $"state_{gameStage}";
                _tiger.PostStateMachineEvent(machineStateId);
                _ring.PostStateMachineEvent(machineStateId);
                _boy.PostStateMachineEvent(machineStateId);
            }
            else
            {
                Panel.PostStateMachineEvent($"state_{2}");
                // From stage 2 on, stones for counter 0 fly to the holder at index 3. The list is
                // changed in place, so the swap persists.
                _flyingStonesDestinationHoldersList[0] = _flyingStonesDestinationHoldersList[3];
            }

            ChangeBackground(gameStage);
        }

        public void ChangeBackground(int gameStage)
        {
            _backGround.PostStateMachineEvent($"bg_{gameStage}");
        }

        public async Task IncrementProgressesAsync(List<int> progressValues, List<IconIndex> progressIcons,
            SpinResult spinResult, bool stageChanged)
        {
            _isStateChanged = stageChanged;
            _spinResult = spinResult;
            var gameStage = spinResult.gameStage;
            // If the stage changed this spin, the collected icons belong to the stage just left,
            // so sizes and lookups use gameStage - 1.
            var sizeList = _config.ProgressAmountMap[CorrectStage(stageChanged, gameStage)];
            // The zero-length action gives the sequence at least one action even when no icon
            // qualifies.
            var actionList = new List<AbstractIntervalAction> {new EmptyIntervalAction(0f)};
            for (var i = 0; progressIcons != null && i < progressIcons.Count; i++)
            {
                var iconIndex = progressIcons[i];
                var destinationId = GetDestinationId(iconIndex);
                // Skips icons whose counter is already full. Because UpdateProgressive increments
                // inside the loop, size 5 and value 4 become 5 on the first icon, and a second
                // icon for that counter is skipped.
                if (_progressiveValueList[destinationId] >= sizeList[destinationId])
                {
                    continue;
                }

                // Also skips icons that have no stopped entity at that reel and line.
                var entity = _reelEngine.GetStopedEntity(iconIndex.Reel, iconIndex.Line);
                if (entity == null)
                {
                    continue;
                }

                var progressIcon = _progressIconsList[destinationId];
                // Icon substitution and the stone flight run together. Then the counter icon
                // animates, the text and bar update, and the key sequence plays if the counter
                // reached its size.
                actionList.Add(new ParallelInterval(new[]
                {
                    SubstituteIcons(iconIndex, entity),
                    GetFlyBallAction(iconIndex, _flyingStone)
                }));
                actionList.Add(AnimateProgressiveIcon(progressIcon, CorrectStage(stageChanged, gameStage)));
                actionList.Add(UpdateProgressive(sizeList, destinationId, progressIcon, CorrectStage(stageChanged, gameStage)));
                if (_progressiveValueList[destinationId] == sizeList[destinationId])
                {
                    actionList.Add(PlayAnimationWithKey(destinationId, gameStage, stageChanged));
                }
            }

            await ActionLauncher.StartActionsAsync(actionList);
            // Runs only after every collection animation has finished: on a stage change, or at
            // stage 2 when the server's first value equals its size.
            if (stageChanged ||
                spinResult.gameStage == 2 && progressValues[0] == _config.ProgressAmountMap[2][0])
            {
                var stateToChange = CorrectStage(stageChanged, spinResult.gameStage);
                await ShowChangeStageAnimationAsync(stateToChange);
                // Counters reset between the awaited stage animation and the symbol upgrade. At
                // stage 2, InitProgresses shows a full first value as 0.
                ResetStageProgress(progressValues, spinResult.gameStage);
                await ShowUpgradeSymbolsAnimationAsync(stateToChange);
            }
        }

        private int CorrectStage(bool stageChanged, int gameStage)
        {
            // Example: a stage change with gameStage 2 gives 1; without a change, 2 stays 2.
            return stageChanged ? gameStage - 1 : gameStage; // if stage has changed we use a previous stage index
        }

        /// <summary>
        /// Both event helpers send the message synchronously and return the Task it carries, so
        /// awaiting them waits until that Task completes.
        /// </summary>
        private Task ShowUpgradeSymbolsAnimationAsync(int gameStage)
        {
            var message = new Slot184UpgradeSymbolsEvent(gameStage);
            _eventAggregator.SendMessage(message);
            return message.Task;
        }

        private Task ShowChangeStageAnimationAsync(int gameStage)
        {
            var message = new Slot184ProgressiveStateChangedEvent(gameStage);
            _eventAggregator.SendMessage(message);
            return message.Task;
        }

        public void ResetStageProgress(List<int> valueList, int gameStage)
        {
            // Clears every padlock flag so the new stage opens its locks from index 0.
            _alreadyCompletedItems = new bool[3];
            InitProgresses(valueList, gameStage);
        }

        private SequenceInterval PlayAnimationWithKey(int progressIconId, int gameStage, bool stageChanged)
        {
            // At stage 2 the key node is replaced by key_stage_3, for this call and all later
            // ones.
            _mainKeyAnimation = CorrectStage(stageChanged, gameStage) == 2 ? SwapKeyAnimation() : _mainKeyAnimation;
            var actionList = new List<AbstractIntervalAction> {new EmptyIntervalAction(0f)};
            // Taken before this counter is marked, so it is both the number of locks already open
            // and the index of the lock to open now.
            var padLockToOpen = _alreadyCompletedItems.Count(x => x);
            if (!_alreadyCompletedItems[progressIconId])
            {
                // The lambda captures the index now; the lock animates only when the sequence
                // reaches this action.
                actionList.Add(new FuncIntervalAction(() => { _padLockList[padLockToOpen].PostStateMachineEvent("anim"); },
                    true));
                _alreadyCompletedItems[progressIconId] = true;
            }

            // The full key sequence plays when this is the third lock, with flags such as
            // [true,true,false] giving 2, or whenever the raw spin stage is 2.
            if (padLockToOpen == 2 || gameStage == 2)
            {
                actionList.Add(new ParallelInterval(new FuncIntervalAction(() =>
                    {
                        _progressBarKey.PostStateMachineEvent("hide");
                    }, true),
                    new FuncIntervalAction(() =>
                    {
                        _mainKeyAnimation.PostStateMachineEvent("anim");
                    }, true),
                    new FuncIntervalAction(() =>
                    {
                        _fadeOutAnimation.PostStateMachineEvent("anim");
                    }, true)));
                // Waits three times the key's anim state duration before the key, blackout and bar
                // key return to default.
                actionList.Add(new EmptyIntervalAction(_mainKeyAnimation.FindStateDuration("anim") * 3f));
                actionList.Add(new ParallelInterval(
                    new FuncIntervalAction(() =>
                    {
                        _mainKeyAnimation.PostStateMachineEvent("default");
                    }, true),
                    new FuncIntervalAction(() =>
                    {
                        _fadeOutAnimation.PostStateMachineEvent("default");
                    }, true), new FuncIntervalAction(() =>
                    {
                        _progressBarKey.PostStateMachineEvent("default");
                    }, true)));
            }

            return new SequenceInterval(actionList);
        }

        private ControlNode SwapKeyAnimation() =>
            MachineEnvironment.SlotScene.FindById<ControlNode>(KeyStage3Id);

        private SequenceInterval UpdateProgressive(IList<int> sizeList, int progressIconId, ControlNode animation, int gameStage)
        {
            // The pre-increment updates the stored count at once; the text and bar change only
            // when the actions run, using the captured value and size.
            var value = ++_progressiveValueList[progressIconId];
            var size = sizeList[progressIconId];
            return new SequenceInterval(new FuncIntervalAction(() =>
                {
                    _progressTextCollectionList[progressIconId].TextRenderer.Text = $"{value}/{size}";
                }, true),
                new FuncIntervalAction(() => { SetProgressiveFullness(value, size, animation, gameStage); }, true));
        }

        private SequenceInterval AnimateProgressiveIcon(ControlNode animation, int gameStage)
        {
            var actionList = new List<AbstractIntervalAction>
            {
                new FuncIntervalAction(() => { animation.PostStateMachineEvent("win"); }, true)
            };
            // Stages 0 and 1 also animate the icon's own progress child; stage 2 uses the shared
            // bar instead.
            if (gameStage != 2)
            {
                actionList.Add(new FuncIntervalAction(() =>
                {
                    animation.FindById<ControlNode>("progress_anim")
                        .PostStateMachineEvent("win");
                }, true));
            }

            return new SequenceInterval(actionList);
        }

        private SeriesAction SubstituteIcons(IconIndex iconIndex, Entity entity)
        {
            return new SeriesAction(new FuncIntervalAction(() =>
                    {
                        // The replacement goes both into the reel engine and onto the stopped
                        // entity's drawable component. Afterwards, entities carrying the
                        // substitute marker are removed.
                        _reelEngine.SubstituteEntity(iconIndex.Reel, iconIndex.Line, iconIndex.DrawableIndex,
                            GetSubstitutedIcon(iconIndex.DrawableIndex));
                        entity.Set(_drawableIndex, GetSubstitutedIcon(iconIndex.DrawableIndex));
                    },
                    true),
                new FuncIntervalAction(
                    () => { _reelEngine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker); },
                    true));
        }

        private int GetSubstitutedIcon(int drawableIndex)
        {
            var stage = CorrectStage(_isStateChanged, _spinResult.gameStage);
            // CollectiblesIcons and SubstitueCollectiblesIcons are parallel per-stage lists: the
            // drawable's position in the first picks its replacement in the second.
            var iconIndex = _config.CollectiblesIcons[stage].FindIndex(x => x == drawableIndex);
            return _config.SubstitueCollectiblesIcons[stage][iconIndex];
        }

        protected override AbstractIntervalAction GetFlyBallAction(IconIndex iconIndex, GameComponent flyingStone)
        {
            return new SeriesAction(
                new FuncIntervalAction(
                    () => { _flyingStone.TransformModel.Position = _reelEngine.GetIconMiddlePosition(iconIndex) + _correctFireBallPosition; },
                    true),
                new FuncIntervalAction(() => { _flyingStone.PostStateMachineEvent("show"); }, true),
                new MoveToObjectV3(_flyingStone, _flyingStonesDestinationHoldersList[GetDestinationId(iconIndex)])
                {
                    DurationInMilliseconds = _flyingStone.FindStateDuration("show")
                }.WithInterpolateFunction(Vector2D.LinearInterpolation)
            );
        }

        private int GetDestinationId(IconIndex iconIndex)
        {
            var stage = CorrectStage(_isStateChanged, _spinResult.gameStage);
            // The drawable's position in the stage's collectibles list is the counter index; a
            // drawable missing from the list gives -1.
            return _config.CollectiblesIcons[stage].FindIndex(x => x == iconIndex.DrawableIndex);
        }

        private void SetProgressiveFullness(int value, int size, ControlNode animation, int gameStage)
        {
            AbstractNode progressBar;
            int maxPoint;
            // Stage 2 fills the panel's single bar up to its max holder's Y; other stages fill the
            // icon's progress_anim child up to that icon's own max holder.
            if (gameStage == 2)
            {
                progressBar = Panel.FindById<AbstractNode>("progress_bar");
                maxPoint = (int) _progressBarMaxPoint.TransformModel.PositionY;
            }
            else
            {
                progressBar = animation.FindById<AbstractNode>("progress_anim");
                maxPoint = (int) animation.FindById<AbstractNode>(MaxFillProgressHolderId).TransformModel.PositionY;
            }

            // Integer maths truncates: value 2, size 5 and max 300 give 40 percent and Y 120,
            // while value 1 and size 3 give 33 percent and Y 99. A size of 0 throws
            // DivideByZeroException.
            var percents = value * 100 / size;
            var positionY = maxPoint * percents / 100;
            progressBar.TransformModel.PositionY = positionY;
        }
    }
}
