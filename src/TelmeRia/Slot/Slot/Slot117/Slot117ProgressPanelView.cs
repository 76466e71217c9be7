/*
 * Drives a slot game's star progress panel, building each spin's panel animation as one timed list
 * of interval actions and running it through an ActionLauncher. Initialize must run first: it
 * caches the panel nodes, the reusable fly_object balls and the animation lengths of icon 17,
 * which every later call relies on. IncrementProgress adjusts the incoming value, appends the icon
 * 17 sequence and the ordinary icon flights, then the win or plain progress effects, and returns
 * the launcher's task. The builders advance _currentProgress while the list is being built, so
 * each flight already knows which star_N it lands on before anything plays. Skip ends the running
 * actions and stops all reel animations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Entities;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.Events.SkipEvents;
using Monosyne.Ext;
using Monosyne.Utils;
using ReelsEngine.Components;
using Slots.Common;
using Slots.Common.Utils;
using Slots.Common.Utils.AnimatePropertyActions;

namespace TelmeRia.Slot.Slot.Slot117
{
    internal class Slot117ProgressPanelView : IProgressPanelView
    {
        /// <summary>
        /// Upper bound in milliseconds for a single flight; icon 17 flights divide
        /// TotalFlyObjectsTime among their balls but never exceed this.
        /// </summary>
        private const float FlyObjectTime = 512f;
        private const float TotalFlyObjectsTime = 2000f;
        private const int StartFlyItemsDelay = 500;
        private const int DelayBeforeAddingStarToFly = 2500;
        private const int DelayBeforeTransitionToIcon13 = 700;
        private const string PanelName = "progress_bar_holder";
        /// <summary>
        /// Entities animated by ordinary flights in the current call; cleared at the start of
        /// IncrementProgress and read when the skip-enabled tail stops their icon animations.
        /// </summary>
        private readonly List<Entity> _animEntities = new List<Entity>();
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Indexed by the icon 17 row (0 to 2), filled from its wild0..wild2 and
        /// collapse_0..collapse_2 actions in Initialize.
        /// </summary>
        private readonly int[] _wildDuration = new int[3];
        private readonly int[] _collapseDuration = new int[3];
        private IGameStateMachine<SpinResponse> _stateMachine;
        private MachineEnvironment _machineEnvironment;
        private ActionLauncher _actionLauncher;
        private ControlNode _soundAddObject;
        private ControlNode _panel;
        private ControlNode _prize;
        private ControlNode _coinsIcon;
        private ControlNode _progressAnimItem;
        private ControlNode _winProgressAnimItem;
        private BitmapTextNode _valueTxt;
        private BitmapTextNode _coinsTxt;
        private List<ControlNode> _progressBalls;
        private Vector2D _iconsOffset;
        private Vector2D _girlOffset;
        private Vector2D _iconSize;
        /// <summary>
        /// Number of lit stars as the builders see it; moved forward at build time, not when the
        /// actions play.
        /// </summary>
        private int _currentProgress;
        private float _flyItemTime;
        private bool _isSkipEnabled;
        /// <summary>
        /// Set by ResetProgressiveIcons after a full bar so the next CalculateLadyItemsCount takes
        /// its second branch; that branch clears it again.
        /// </summary>
        private bool _isReseted;
        private int _landDuration;

        public Slot117ProgressPanelView(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// Fluent opt-in: with this set, IncrementProgress wraps its flights in Enabled/Disabled
        /// messages and stops the animated icons before Disabled.
        /// </summary>
        public Slot117ProgressPanelView WithSkipAnimation()
        {
            _isSkipEnabled = true;
            return this;
        }

        public void Initialize(ProgressPanelViewParameters parameters)
        {
            _panel = parameters.GameScene.FindById<ControlNode>(PanelName);
            _prize = _panel.FindById<ControlNode>("box_pb");
            _soundAddObject = _panel.FindById<ControlNode>("star_land");
            _coinsIcon = _panel.FindById<ControlNode>("Coin");
            _valueTxt = _panel.FindById<BitmapTextNode>("value_txt");
            _coinsTxt = _panel.FindById<BitmapTextNode>("prizeCoins");
            _progressAnimItem = _panel.FindById<ControlNode>("star_progress");
            _winProgressAnimItem = _panel.FindById<ControlNode>("star_progress_win");
            _machineEnvironment = parameters.MachineEnvironment;
            _iconSize = _machineEnvironment.ReelConfig.SymbolSize;
            // The icon holder position and symbol size feed GetGirlHolderPosition, the start point
            // for icon 17 flights.
            _iconsOffset = _machineEnvironment.SlotScene.BfSearch<ControlNode>("icons_holder").TransformModel.Position;
            _stateMachine = _machineEnvironment.GetGameStateMachine<IGameStateMachine<SpinResponse>>();
            var girlSamEntityModel = _machineEnvironment.IconModel.Icon(17, true);
            _girlOffset = girlSamEntityModel.BfSearch<Monosyne.Scene.V3.ContainerNode>("stars_placeholder").TransformModel.Position;
            // A key that is missing from these actions would make the lookups below fail, so icon
            // 17 must define wild0..2, collapse_0..2 and land.
            IReadOnlyDictionary<string, AbstractIntervalAction> actionsByKeys = girlSamEntityModel.GetActions();
            for (int i = 0; i < 3; i++)
            {
                _wildDuration[i] = (int) actionsByKeys[$"wild{i}"].DurationInMilliseconds;
                _collapseDuration[i] = (int) actionsByKeys[$"collapse_{i}"].DurationInMilliseconds;
            }

            _landDuration = (int) actionsByKeys["land"].DurationInMilliseconds;
            _progressBalls = new List<ControlNode>();
            // Balls are found as fly_object_1, fly_object_2 and onward until the first missing id,
            // so a gap in the numbering cuts the pool short there.
            var counter = 1;
            while (true)
            {
                var progressBall = parameters.GameScene.FindById<ControlNode>($"fly_object_{counter}");
                if (progressBall == null)
                {
                    break;
                }

                _progressBalls.Add(progressBall);
                counter++;
            }

            _actionLauncher = new ActionLauncher(parameters.FramePulse);
        }

        /// <summary>
        /// Sets the panel without animation: lights star_1 through star_value and writes the
        /// counter and coin texts.
        /// </summary>
        public void InitProgress(int value, int size, double coins)
        {
            _currentProgress = value;
            for (int i = 1; i <= value; i++)
            {
                _machineEnvironment.SlotScene.FindById<ControlNode>($"star_{i}").PostStateMachineEvent("star_on");
            }

            _valueTxt.TextRenderer.Text = $"{value}/{size}";
            _coinsTxt.TextRenderer.Text = coins.ToCommaSeparatedString();
        }

        /// <summary>
        /// The list runs in order: coin text and coin icon, popup and skip messages, icon 17
        /// sequence, ordinary flights, final counter text, then either the win path or a progress
        /// pulse, then the skip tail.
        /// </summary>
        public Task IncrementProgress(int value, int size, double coins, List<IconIndex> icons)
        {
            _animEntities.Clear();
            List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>
            {
                new FuncIntervalAction(() => { _coinsTxt.TextRenderer.Text = coins.ToCommaSeparatedString(); }),
                new FuncIntervalAction(() => { _coinsIcon.PostStateMachineEvent("anim"); })
            };
            AbstractIntervalAction popupEndedAction = null;
            if (icons.Count > 0)
            {
                actions.Add(new FuncIntervalAction(() => { _eventAggregator.SendMessageAsync(new PopupIsOpened()); }));
                if (_isSkipEnabled)
                {
                    actions.Add(new FuncIntervalAction(() => { _eventAggregator.SendMessageAsync<Enabled>(); })); 
                    popupEndedAction = new FuncIntervalAction(() => { _eventAggregator.SendMessage<Disabled>(); });
                }
            }

            // Both corrections must come before the builders, because they read and change value
            // and _currentProgress.
            CorrectCurrentValue(icons, ref value);
            CorrectCurrentProgress(icons, value, size, coins);
            if (icons.Exists(icon => icon.DrawableIndex == 17))
            {
                // Built before MakeProgressItemsAction so the icon 17 stars take the next star
                // numbers and the ordinary flights continue after them.
                actions.Add(MakeLadySamSequenceAction(value, size, icons));
            }

            actions.Add(MakeProgressItemsAction(value, size, icons));
            actions.Add(new FuncIntervalAction(() => { _valueTxt.TextRenderer.Text = $"{value}/{size}"; }));

            // At a full bar the win pulse waits as long as its anim state's enter action, the
            // stars are reset when that point in the sequence plays, and the prize plays win with
            // a wait.
            if (value == size)
            {
                actions.Add(new ParallelInterval(
                    new EmptyIntervalAction(_winProgressAnimItem.StateMachine.FindStateById("anim").EnterAction.DurationInMilliseconds),
                    new FuncIntervalAction(() => { _winProgressAnimItem.PostStateMachineEventAsync("anim");})));
                actions.Add(new FuncIntervalAction(() => { _winProgressAnimItem.PostStateMachineEventAsync("default");}));
                actions.Add(new FuncIntervalAction(() => { ResetProgressiveIcons(size); }));
                actions.Add(_prize.PostStateMachineEventAndWait("win"));
            }
            else if (icons.Count > 0)
            {
                actions.Add(new FuncIntervalAction(() => { _progressAnimItem.PostStateMachineEvent("default"); }));
                actions.Add(new FuncIntervalAction(() => { _progressAnimItem.PostStateMachineEvent("anim"); }));
            }

            if (popupEndedAction != null)
            {
                // Select is enumerated here, after MakeProgressItemsAction has filled
                // _animEntities, so every entity from an ordinary flight gets a stop action.
                actions.AddRange(_animEntities.Select(entity
                    => ProgressPanelHelper.StopIconAction(_machineEnvironment, entity)));
                actions.Add(new FuncIntervalAction(() => { _prize.PostStateMachineEvent("default"); }));
                actions.Add(popupEndedAction);
            }

            return _actionLauncher.StartActionsAsync(actions);
        }

        private AbstractIntervalAction MakeLadySamSequenceAction(int value, int size, List<IconIndex> icons)
        {
            // The row comes from the third view reel of the current response and picks which wild
            // and collapse animation and duration are used.
            IconIndex ladyIconIndex = icons.Find(item => item.DrawableIndex == 17);
            int line = GetLadyRowIndex();
            var ladyEntity = _machineEnvironment.ReelEngine.GetStopedEntity(2, line);

            List<AbstractIntervalAction> progressiveBallActions = new List<AbstractIntervalAction>();
            var itemsCount = CalculateLadyItemsCount(value, size, icons);
            // Example: 10 balls give 2000/10 = 200 ms per flight, while 2 balls give 1000 ms,
            // which is capped to 512.
            _flyItemTime = TotalFlyObjectsTime / itemsCount;
            if (_flyItemTime > FlyObjectTime)
            {
                _flyItemTime = FlyObjectTime;
            }

            for (int i = 0; i < itemsCount; i++)
            {
                var progressBall = _progressBalls[i];
                // Star targets wrap past size. With size 50 and _currentProgress 50, the ball aims
                // at star_1.
                var nextValue = _currentProgress + 1;
                if (nextValue > size)
                {
                    nextValue = nextValue - size;
                }

                progressiveBallActions.Add(GetLadySamProgressiveAction(ladyIconIndex, progressBall, nextValue));
                _currentProgress++;
            }

            // These two inserts place a progress pulse just before the last ball flight.
            progressiveBallActions.Insert(progressiveBallActions.Count - 1, new FuncIntervalAction(() => { _progressAnimItem.PostStateMachineEvent("default"); }));
            progressiveBallActions.Insert(progressiveBallActions.Count - 1, new FuncIntervalAction(() => { _progressAnimItem.PostStateMachineEvent("anim"); }));
            List<AbstractIntervalAction> ladyActions = new List<AbstractIntervalAction>();
            ladyActions.Add(new FuncIntervalAction(() => { _progressAnimItem.PostStateMachineEvent("default"); }));
            ladyActions.Add(new FuncIntervalAction(() => { _progressAnimItem.PostStateMachineEvent("anim");}));
            ladyActions.Add(new ParallelInterval(
                new FuncIntervalAction(() =>
                {
                    _machineEnvironment.ReelEngine.StartAnimation(ladyEntity, $"wild{line}");
                }),
                new EmptyIntervalAction(_wildDuration[line] > 10 ? _wildDuration[line] - 10 : _wildDuration[line])));

            ladyActions.Add(new ParallelInterval(
                new FuncIntervalAction(() => { _machineEnvironment.ReelEngine.StartAnimation(ladyEntity, "land"); }),
                new EmptyIntervalAction(_landDuration - 10)));
            ladyActions.Add(new FuncIntervalAction(() => { _machineEnvironment.ReelEngine.StartAnimation(ladyEntity, "stars"); }));
            ladyActions.Add(new EmptyIntervalAction(StartFlyItemsDelay));
            // The ball flights run one after another, between two 500 ms pauses that come after
            // the stars animation starts and before the collapse.
            ladyActions.Add(new SequenceInterval(progressiveBallActions));
            ladyActions.Add(new EmptyIntervalAction(StartFlyItemsDelay));
            ladyActions.Add(new ParallelInterval(
                new FuncIntervalAction(() =>
                    { _machineEnvironment.ReelEngine.StartAnimation(ladyEntity, $"collapse_{line}"); }),
                new EmptyIntervalAction(_collapseDuration[line])));

            return new SequenceInterval(ladyActions);
        }

        /// <summary>
        /// Groups ordinary icons into batches of at most _progressBalls.Count, because balls are
        /// reused. Each batch flies in parallel, and the counter text is updated before the next
        /// batch starts.
        /// </summary>
        private AbstractIntervalAction MakeProgressItemsAction(int value, int size, List<IconIndex> icons)
        {
            List<AbstractIntervalAction> progressActions = new List<AbstractIntervalAction>();
            int idx = 0;
            while (idx < icons.Count)
            {
                List<AbstractIntervalAction> parallelFlyActions = new List<AbstractIntervalAction>();
                for (int k = 0; k < _progressBalls.Count && idx < icons.Count; k++)
                {
                    IconIndex icon = icons[idx++];
                    // An icon 17 entry is skipped here, but it still uses up a ball slot k in this
                    // batch.
                    if (icon.DrawableIndex == 17)
                    {
                        continue;
                    }

                    var progressBall = _progressBalls[k];
                    var nextValue = _currentProgress + 1;
                    if (nextValue > size)
                    {
                        nextValue = nextValue - size;
                    }

                    parallelFlyActions.Add(GetFlyBallAction(icon, progressBall, nextValue));
                    _currentProgress++;
                }

                // The text shows value minus this batch's flight count. Example: value 20 with 3
                // flights shows 17/20.
                int step = value - parallelFlyActions.Count;
                progressActions.Add(new ParallelInterval(parallelFlyActions));
                progressActions.Add(new FuncIntervalAction(() => { _valueTxt.TextRenderer.Text = $"{step}/{size}"; }));
            }

            // With no icons, a zero-length action keeps the caller's sequence valid.
            return progressActions.Count > 0 ? new SequenceInterval(progressActions) : new EmptyIntervalAction(0);
        }

        /// <summary>
        /// When icons arrived but value equals _currentProgress, value is raised locally. Each icon
        /// not 17 adds 1, and any icon 17 adds 5 once. Example: value 10 with three other icons and
        /// one icon 17 becomes 18.
        /// </summary>
        private void CorrectCurrentValue(List<IconIndex> icons, ref int value)
        {
            if (icons.Count > 0 && value == _currentProgress)
            {
                var lastValue = icons.Count(icon => icon.DrawableIndex != 17);
                if (icons.Exists(icon => icon.DrawableIndex == 17))
                {
                    value = value + 5;
                }

                value = value + lastValue;
            }
        }

        /// <summary>
        /// When no icons arrived but value moved, the missing stars are lit at once and
        /// _currentProgress jumps to value, so no flights are built for them.
        /// </summary>
        private void CorrectCurrentProgress(List<IconIndex> icons, int value, int size, double coins)
        {
            if (icons.Count == 0 && value != _currentProgress)
            {
                for (int i = _currentProgress + 1; i <= value; i++)
                {
                    var ball = _machineEnvironment.SlotScene.FindById<ControlNode>($"star_{i}");
                    if (ball != null && ball.GetActiveStateId() != "star_on")
                    {
                        ball.PostStateMachineEvent("star_on");
                    }
                }

                _valueTxt.TextRenderer.Text = $"{value}/{size}";
                _coinsTxt.TextRenderer.Text = coins.ToCommaSeparatedString();
                _currentProgress = value;
            }
        }

        /// <summary>
        /// First branch: size − _currentProgress + the count of icons not 17, capped at the ball
        /// pool. Example: size 50, progress 40, 2 other icons and 10 balls gives min(12, 10) = 10.
        /// After a reset it returns value − _currentProgress − the other icons' count instead.
        /// </summary>
        private int CalculateLadyItemsCount(int value, int size, List<IconIndex> icons)
        {
            var availableCount = _progressBalls.Count;
            var lastValue = icons.Count(icon => icon.DrawableIndex != 17);
            if (_currentProgress < size && !_isReseted)
            {
                var nextValue = size - _currentProgress + lastValue;
                return nextValue >= availableCount ? availableCount : nextValue;
            }

            _isReseted = false;
            return value - _currentProgress - lastValue;
        }

        /// <summary>
        /// Runs inside the win sequence, so _currentProgress returns to 0 only when that action
        /// plays, after all flights in this call were already built.
        /// </summary>
        private void ResetProgressiveIcons(int progressSize)
        {
            _currentProgress = 0;
            _isReseted = true;
            for (int i = 1; i <= progressSize; i++)
            {
                _machineEnvironment.SlotScene.FindById<ControlNode>($"star_{i}").PostStateMachineEvent("star_off");
            }
        }

        public void SetActive(bool isEnable)
        {
            _panel.PostStateMachineEvent(isEnable ? "on" : "off");
        }

        /// <summary>
        /// Returns a zero-length action when no stopped entity is at the icon's reel and line; in
        /// that case nothing is added to _animEntities.
        /// </summary>
        private AbstractIntervalAction GetFlyBallAction(IconIndex icon, ControlNode progressBall, int targetId)
        {
            var entity = _machineEnvironment.ReelEngine.GetStopedEntity(icon.Reel, icon.Line);
            if (entity == null)
            {
                return new EmptyIntervalAction(0);
            }

            _animEntities.Add(entity);
            var targetStar = _machineEnvironment.SlotScene.FindById<ControlNode>($"star_{targetId}");
            // The icon animation runs alongside a timer. At 2500 ms the ball appears at the icon's
            // middle at scale 1, and 700 ms later the entity's DrawableIndex is set to 13. The
            // ball then flies to its star while shrinking to 0.25.
            return new SequenceInterval(
                new ParallelInterval(
                    GetIconAction(entity),
                    new SequenceInterval(
                        new EmptyIntervalAction(DelayBeforeAddingStarToFly),
                        new FuncIntervalAction(() =>
                        {
                            progressBall.TransformModel.Position = _machineEnvironment.ReelEngine.GetIconMiddlePosition(entity);
                            progressBall.TransformModel.Scale = new Vector2D(1, 1);
                            progressBall.PostStateMachineEvent("star");
                        }),
                        new EmptyIntervalAction(DelayBeforeTransitionToIcon13),
                        new FuncIntervalAction(() =>
                        {
                            entity.Set(_machineEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex), 13);
                        }))),
                new ParallelInterval(
                    GetFlyAction(progressBall, targetStar, FlyObjectTime),
                    new ScaleAction(progressBall, FlyObjectTime, new Vector2D(1, 1), new Vector2D(0.25f, 0.25f))),
                new FuncIntervalAction(() => { progressBall.PostStateMachineEvent("default"); }),
                new FuncIntervalAction(() => { targetStar.PostStateMachineEvent("star_on"); }),
                new FuncIntervalAction(() => { targetStar.PostStateMachineEvent("star_add"); }),
                new FuncIntervalAction(() => { _soundAddObject.PostStateMachineEvent("default"); }),
                new FuncIntervalAction(() => { _soundAddObject.PostStateMachineEvent("play"); }));
        }

        /// <summary>
        /// Icon 17 balls start above the icon holder. Over the flight they grow from 0.25 to 1 in
        /// the first 30% of the time and shrink back over the remaining 70%.
        /// </summary>
        private AbstractIntervalAction GetLadySamProgressiveAction(IconIndex icon, ControlNode progressBall, int targetId)
        {
            // Captured so the counter text written after landing shows this ball's star number.
            var currValue = targetId;
            var targetStar = _machineEnvironment.SlotScene.FindById<ControlNode>($"star_{targetId}");
            return new SequenceInterval(
                new FuncIntervalAction(() => { progressBall.TransformModel.Position = GetGirlHolderPosition(icon.Reel); }),
                new FuncIntervalAction(() => { progressBall.PostStateMachineEvent("star"); }),
                new ParallelInterval(
                    GetFlyAction(progressBall, targetStar, _flyItemTime),
                    new SequenceInterval(
                        new ScaleAction(progressBall, _flyItemTime * 0.3f, new Vector2D(0.25f, 0.25f), new Vector2D(1, 1)),
                        new ScaleAction(progressBall, _flyItemTime * 0.7f, new Vector2D(1, 1), new Vector2D(0.25f, 0.25f)))),
                new FuncIntervalAction(() => { progressBall.PostStateMachineEvent("default"); }),
                new FuncIntervalAction(() => { targetStar.PostStateMachineEvent("star_on"); }),
                new FuncIntervalAction(() => { targetStar.PostStateMachineEvent("star_add"); }),
                new FuncIntervalAction(() => { _soundAddObject.PostStateMachineEvent("default"); }),
                new FuncIntervalAction(() => { _soundAddObject.PostStateMachineEvent("play"); }),
                new FuncIntervalAction(() =>
                {
                    _valueTxt.TextRenderer.Text = $"{currValue}/50";
                }));
        }

        private AbstractIntervalAction GetFlyAction(ControlNode flyObject, ControlNode targetObject, float duration)
        {
            // Linear interpolation with the duration cast to whole milliseconds.
            var flyAction = new MoveToObjectV3(flyObject, targetObject)
            {
                DurationInMilliseconds = (int) duration
            };
            return flyAction.WithInterpolateFunction(Vector2D.LinearInterpolation);
        }

        /// <summary>
        /// X moves one symbol width per reel; Y is always one symbol height below the holder.
        /// Example: holder (100, 50), symbol (200, 180), reel 2, offset (30, −20) gives (530, 210).
        /// </summary>
        private Vector2D GetGirlHolderPosition(int reel)
        {
            return new Vector2D(_iconsOffset.X + _iconSize.X * reel + _girlOffset.X,
                _iconsOffset.Y + _iconSize.Y + _girlOffset.Y);
        }

        protected AbstractIntervalAction GetIconAction(Entity entity)
        {
            return ProgressPanelHelper.GetStartIconAction(_machineEnvironment, entity);
        }

        private int GetLadyRowIndex()
        {
            // IndexOf gives the first row in the third view reel that holds 17.
            return _stateMachine.Stop.CurrentResponse.ViewReels[2].IndexOf(17);
        }

        /// <summary>
        /// Ending the launcher halts the sequence where it is. _currentProgress was already
        /// advanced when the actions were built, so the next call starts from the final value.
        /// </summary>
        public void Skip()
        {
            _actionLauncher.End();
            _machineEnvironment.ReelEngine.StopAllAnimations();
        }
    }
}
