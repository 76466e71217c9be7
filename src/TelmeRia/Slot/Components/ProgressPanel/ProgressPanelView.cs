/*
 * Drives the on-screen progress bar. It finds its child components in the game scene by id and
 * shows a value/size counter and a coin amount. On each progress gain it builds a timed action
 * sequence: balls fly from the matching reel icons to a target, the bar advances in batches, and
 * prize and indicator animations play. Initialize must run before InitProgress or
 * IncrementProgress, because they use the found components and the ActionLauncher it creates.
 * Subclasses change the ids, the fly target and the animation steps through the virtual members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Entities;
using Monosyne.Ext;
using Monosyne.Scene.V2;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.Utils;
using GameComponent = Monosyne.Components.GameComponent;

namespace TelmeRia.Slot.Components.ProgressPanel
{
    internal class ProgressPanelView : IProgressPanelView
    {
        protected readonly IEventAggregator _eventAggregator;
        protected GameComponent Panel;
        protected GameComponent Prize;
        protected GameComponent Indicator;
        protected GameComponent CoinsIcon;
        protected GameComponent ValueIcon;
        protected GameComponent ValueTxt;
        protected GameComponent CoinsTxt;
        protected GameComponent Progress;
        protected GameComponent[] ProgressBalls;
        protected MachineEnvironment MachineEnvironment;

        protected ActionLauncher ActionLauncher;

        /// <summary>
        /// The point where flying balls end up. It defaults to the indicator, and subclasses may
        /// choose another component.
        /// </summary>
        protected virtual GameComponent TargetToFly => Indicator;

        /// <summary>
        /// Reel entities whose icon animation GetFlyBallAction started during the current
        /// IncrementProgress. The list is cleared at the start of each call and is used to stop
        /// those animations when skipping is on.
        /// </summary>
        protected readonly List<Entity> _animEntities = new List<Entity>();
        protected bool _isSkipEnabled;

        protected string PanelName = "progress_bar";
        protected virtual string PrizeName => "home";
        protected string ProgressName = "progress";
        protected virtual string IndicatorName => "indicator";
        protected virtual string CoinsTextName => "coins_txt";
        protected virtual string CoinsIconName => "coins_icon";
        protected virtual string ValueTextName => "value_txt";
        protected virtual string ValueIconName => "value_icon";
        protected string ProgressBallsPattern => "progress_ball{0}";
        protected virtual bool IsNeedIndicatorAnimation => true;

        protected ProgressPanelView(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// Fluent setter. It must be called before Initialize, which looks up the panel by this
        /// name.
        /// </summary>
        public ProgressPanelView WithName(string name)
        {
            PanelName = name;
            return this;
        }

        /// <summary>
        /// Turns on the skip flow in IncrementProgress. Skip enabled and disabled events are sent
        /// around the ball animations, and any icon animations that were started are stopped at the
        /// end.
        /// </summary>
        public ProgressPanelView WithSkipAnimation()
        {
            _isSkipEnabled = true;
            return this;
        }

        public virtual void Initialize(ProgressPanelViewParameters parameters)
        {
            MachineEnvironment = parameters.MachineEnvironment;

            var gameScene = parameters.GameScene;

            Panel = gameScene.FindById(PanelName);
            Progress = Panel.FindById<GameComponent>(ProgressName);

            InitializeAdditionalComponents(parameters);

            // The launcher ticks on the frame pulse. GameSceneActiveChanged pauses it while the
            // scene is inactive.
            ActionLauncher = new ActionLauncher(parameters.FramePulse);

            gameScene.ActiveChanged += GameSceneActiveChanged;
        }

        protected virtual void InitializeAdditionalComponents(ProgressPanelViewParameters parameters)
        {
            Prize = Panel.FindById<GameComponent>(PrizeName);
            Indicator = Panel.FindById<GameComponent>(IndicatorName);
            ValueIcon = Panel.FindById<GameComponent>(ValueIconName);
            CoinsIcon = Panel.FindById<GameComponent>(CoinsIconName);
            ValueTxt = Panel.FindById<GameComponent>(ValueTextName);
            CoinsTxt = Panel.FindById<GameComponent>(CoinsTextName);
            InitializeProgressBalls(parameters.GameScene);
        }

        protected virtual void InitializeProgressBalls(GameComponent gameScene)
        {
            // Balls are searched for in the whole scene, not only inside the panel. Their count
            // sets how many icons can fly at once.
            ProgressBalls = gameScene.FindAllByPattern(ProgressBallsPattern).ToArray();
        }

        protected void GameSceneActiveChanged(GameComponent obj)
        {
            // Changes are ignored until the launcher has started, so an activation change that
            // happens earlier does nothing.
            if (ActionLauncher != null && ActionLauncher.Started)
            {
                ActionLauncher.Pause = !obj.Active;
            }
        }

        public virtual void InitProgress(int value, int size, double coins)
        {
            // The third argument is size + 1, the same value every later update of the bar uses.
            Progress.GetNumeric().SetValues(0.0f, value, size + 1);

            SetValueText(value, size);

            SetCoinsText(coins);
        }

        /// <summary>
        /// Builds the whole action list up front and returns the task that runs it. Icons are
        /// handled in batches of at most ProgressBalls.Length. Each batch flies in parallel, and
        /// then the bar and the text move to the value reached so far. Example: value 10, size 12,
        /// five icons and three balls give a first batch of three with step 10 - 5 + 3 = 8, then a
        /// batch of two with step 10. A null or empty icon list skips the batches, the popup event
        /// and the skip events.
        /// </summary>
        public virtual Task IncrementProgress(int value, int size, double coins, List<IconIndex> icons)
        {
            _animEntities.Clear();

            List<AbstractIntervalAction> actions = new List<AbstractIntervalAction> {
                new FuncIntervalAction(() =>
                {
                    SetCoinsText(coins);
                }, useEndOfFrame: true),
                new FuncIntervalAction(() =>
                {
                    CoinsIcon?.PostStateMachineEvent("anim");
                }, useEndOfFrame: true)
            };

            AbstractIntervalAction skipAction = null;
            int i = 0;
            for (; (icons != null) && (i < icons.Count);)
            {
                // The popup event and the skip-enable event are queued once, before the first
                // batch.
                if (i == 0)
                {
                    actions.Add(new FuncIntervalAction(() =>
                    {
                        _eventAggregator.SendMessageAsync(new SlotEvents.PopupIsOpened());
                    }, useEndOfFrame: true));
                    if (_isSkipEnabled)
                    {
                        actions.Add(new FuncIntervalAction(() =>
                        {
                            _eventAggregator.SendMessageAsync<TelmeRia.Slot.Events.SkipEvents.Enabled>();
                        }, useEndOfFrame: true));
                        skipAction = new FuncIntervalAction(() =>
                        {
                            _eventAggregator.SendMessageAsync<TelmeRia.Slot.Events.SkipEvents.Disabled>();
                        }, useEndOfFrame: true);
                    }
                }

                List<AbstractIntervalAction> balls = new List<AbstractIntervalAction>();
                // i is shared with the outer loop, so each batch picks up where the previous one
                // stopped.
                for (int j = 0; j < ProgressBalls.Length && i < icons.Count; j++, i++)
                {
                    IconIndex icon = icons[i];
                    GameComponent ball = ProgressBalls[j];
                    var action = GetFlyBallAction(icon, ball);
                    balls.Add(action);
                }

                // step is declared inside the loop, so each lambda below captures the value for
                // its own batch rather than the final one.
                int step = value - icons.Count + i;

                actions.Add(new ParallelInterval(balls));
                actions.Add(new FuncIntervalAction(() =>
                {
                    Progress.GetNumeric().SetValues(0.0f, step, size + 1);
                }, useEndOfFrame: true));
                actions.Add(new FuncIntervalAction(() =>
                {
                    SetValueText(step, size);
                }, useEndOfFrame: true));
                if (ValueIcon != null)
                {
                    actions.Add(new FuncIntervalAction(() =>
                    {
                        ValueIcon.PostStateMachineEvent("anim");
                    }, useEndOfFrame: true));
                }
                actions.Add(GetPrizeWinAction());
                if (IsNeedIndicatorAnimation)
                {
                    // The indicator plays big_win only on the batch that fills the bar.
                    actions.Add(Indicator.PostStateMachineEventAndWait(step == size ? "big_win" : "anim"));
                }
            }

            // The final state is set again from value, which also covers the case with no icons.
            actions.Add(new FuncIntervalAction(() =>
            {
                Progress.GetNumeric().SetValues(0.0f, value, size + 1);
            }, true));

            actions.Add(new FuncIntervalAction(() =>
            {
                SetValueText(value, size);
            }, useEndOfFrame: true));
            // A full bar plays the prize big win. Otherwise the indicator goes back to default.
            if (value == size)
            {
                actions.Add(GetPrizeBigWinAction());
            }
            else if (IsNeedIndicatorAnimation)
            {
                actions.Add(new FuncIntervalAction(() =>
                {
                    Indicator.PostStateMachineEvent("default");
                }, useEndOfFrame: true));
            }
            // skipAction exists only when skipping is on and there was at least one icon. Icon
            // animations started during the batches are stopped before the disable event is sent.
            if (skipAction != null)
            {
                // _animEntities is read here, while the list is being built. It is already filled,
                // because GetFlyBallAction ran earlier in that same build.
                actions.AddRange(_animEntities.Select(entity => ProgressPanelHelper.StopIconAction(MachineEnvironment, entity)));
                actions.Add(new FuncIntervalAction(() =>
                {
                    Prize.PostStateMachineEvent("default");
                }, useEndOfFrame: true));
                actions.Add(skipAction);
            }
            actions.Add(GetAdditionalAnimation(value, size, icons));

            return ActionLauncher.StartActionsAsync(actions);
        }

        protected virtual string ChangeCoinsView(double coins)
        {
            return coins.ToCommaSeparatedStringWithFractional();
        }

        protected virtual AbstractIntervalAction GetAdditionalAnimation(int value, int size, List<IconIndex> icons)
        {
            return new EmptyIntervalAction();
        }

        public virtual void SetActive(bool isEnable)
        {
            Panel.PostStateMachineEvent(isEnable ? "show" : "lock");
        }

        /// <summary>
        /// Returns an empty action when no stopped entity sits at the icon's reel and line, so that
        /// icon still counts toward progress but has no ball flight. Otherwise the ball is placed
        /// at the icon's middle, shown, moved to TargetToFly over 512 ms with linear interpolation,
        /// and then reset to default.
        /// </summary>
        protected virtual AbstractIntervalAction GetFlyBallAction(IconIndex icon, GameComponent progressBall)
        {
            var entity = MachineEnvironment.ReelEngine.GetStopedEntity(icon.Reel, icon.Line);
            if (entity != null)
            {
                _animEntities.Add(entity);

                var animation = progressBall
                    .CreateMoveToObject(TargetToFly, MachineEnvironment.SlotParams.SceneVersion)
                    .WithInterpolateFunction(Vector2D.LinearInterpolation);
                animation.DurationInMilliseconds = 512;

                return new SequenceInterval(
                    GetIconAction(entity),
                    new FuncIntervalAction(() =>
                    {
                        progressBall.GetTransformModel().Position = MachineEnvironment.ReelEngine.GetIconMiddlePosition(entity);
                    }, useEndOfFrame: true),
                    GetProgressParticleShowState(progressBall),
                    animation,
                    new FuncIntervalAction(() =>
                    {
                        progressBall.PostStateMachineEvent("default");
                    }, useEndOfFrame: true));
            }
            return new EmptyIntervalAction();
        }

        protected virtual AbstractIntervalAction GetProgressParticleShowState(GameComponent progressBall)
        {
            return new FuncIntervalAction(() =>
            {
                progressBall.PostStateMachineEvent("show");
            }, useEndOfFrame: true);
        }
        protected virtual AbstractIntervalAction GetPrizeWinAction()
        {
            return new FuncIntervalAction(() =>
            {
                Prize.PostStateMachineEvent("default");
                Prize.PostStateMachineEvent("win");
            }, useEndOfFrame: true);
        }
        protected virtual AbstractIntervalAction GetPrizeBigWinAction()
        {
            // A panel without a prize gets an empty action.
            if (Prize == null)
            {
                return new EmptyIntervalAction();
            }
            return Prize.PostStateMachineEventAndWait("big_win");
        }
        protected virtual AbstractIntervalAction GetIconAction(Entity entity)
        {
            return ProgressPanelHelper.GetStartIconAction(MachineEnvironment, entity);
        }

        /// <summary>
        /// Both text setters do nothing when their component was not found.
        /// </summary>
        protected virtual void SetCoinsText(double coins)
        {
            if (CoinsTxt != null)
            {
                CoinsTxt.GetFormattedTextLine().Text = ChangeCoinsView(coins);
            }
        }

        protected virtual void SetValueText(int value, int size)
        {
            if (ValueTxt != null)
            {
                // Shown as value/size, for example 8/12.
                ValueTxt.GetFormattedTextLine().Text = $"{value}/{size}";
            }
        }

        /// <summary>
        /// Ends the running action launcher, which cuts short an IncrementProgress animation.
        /// </summary>
        public void Skip()
        {
            ActionLauncher.End();
        }
    }
}
