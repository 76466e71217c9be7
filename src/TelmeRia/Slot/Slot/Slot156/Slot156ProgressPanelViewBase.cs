/*
 * Renders a bar of steps joined by fuses, plus a flying ball that carries each counted icon from
 * the reels to its step, and dynamites that drop from a step onto a reel icon. Initialize must run
 * before any other call. It finds the panel nodes in the game scene, reads animation lengths from
 * the first step, the first fuse and the ball, and creates the ActionLauncher that runs the
 * sequences. Animations are built as lists of interval actions and come back either as a Task from
 * the launcher or, for FallDynamite, as one action for the caller to run.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components.ProgressPanel;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Common;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Content;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.Utils;
using Slots.Common.Utils.AnimatePropertyActions;

namespace TelmeRia.Slot.Slot.Slot156
{
    internal class Slot156ProgressPanelViewBase : IProgressPanelView
    {
        private readonly IEventAggregator _eventAggregator;
        
        /// <summary>
        /// State names posted to steps and fuses; Initialize also reads their durations from the
        /// first step and the first fuse.
        /// </summary>
        private const string ExplodeState = "explode";
        private const string BurnState = "burn";
        
        protected ActionLauncher ActionLauncher;
        private ReelEngine _reelEngine;
        
        protected ControlNode[] Dynamites;
        protected ControlNode[] Steps;
        /// <summary>
        /// Fuses are numbered from 1 in the scene, so Fuses[i - 1] is the fuse that lights together
        /// with Steps[i].
        /// </summary>
        protected ControlNode[] Fuses;
      
        protected ControlNode Panel;
        
        protected ControlNode ProgressBall;
        
        public Vector2D HolderPosition { get; private set; }

        private int _explodeStateDuration;
        
        private int _fuseBurnDuration;

        private int _progressBallDuration;
        
        /// <summary>
        /// Travel time, in milliseconds, of a dynamite from its step to the reel icon.
        /// </summary>
        private const int FlyDynamitesDuration = 975;
        
        /// <summary>
        /// Default panel id. WithName replaces it, and the new name only takes effect for
        /// Initialize calls made after it.
        /// </summary>
        private string _panelName = "progress_bar";
        
        public Slot156ProgressPanelViewBase(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        public void Initialize(ProgressPanelViewParameters parameters)
        {
            var gameComponent = parameters.GameScene;
            
            var holder = gameComponent.FindById<AbstractNode>("progress_bar_holder");
            HolderPosition = holder.TransformModel.Position;
            
            Panel = gameComponent.FindById<ControlNode>(_panelName);

            Steps = Panel.FindAllByPattern("step_{0}", 0).Cast<ControlNode>().ToArray();
            // The explode and burn durations are read from the first step and the first fuse only,
            // and are then used for every step and fuse.
            _explodeStateDuration = (int)Steps[0].FindStateDuration(ExplodeState);

            Fuses = Panel.FindAllByPattern("fuse_{0}", 1).Cast<ControlNode>().ToArray();
            _fuseBurnDuration = (int)Fuses[0].FindStateDuration(BurnState);

            Dynamites = Panel.FindAllByPattern("dinamit_{0}", 0).Cast<ControlNode>().ToArray();
            
            ProgressBall = gameComponent.FindById<ControlNode>("fly");
            _progressBallDuration = (int)ProgressBall.FindStateDuration("show");

            ActionLauncher = new ActionLauncher(parameters.FramePulse);
            _reelEngine = parameters.MachineEnvironment.ReelEngine;
            
            // Lets running sequences pause and resume together with the game scene.
            gameComponent.ActiveChanged += OnGameSceneActiveChanged;
        }

        public Slot156ProgressPanelViewBase WithName(string name)
        {
            _panelName = name;
            return this;
        }
        
        private void OnGameSceneActiveChanged(GameComponent obj)
        {
            // A launcher that has not started is left untouched. Otherwise its sequences are
            // paused while the game scene is inactive and resumed when it becomes active again.
            if (ActionLauncher != null)
            {
                if (ActionLauncher.Started) {
                    ActionLauncher.Pause = !obj.Active;
                }
            }
        }

        public void InitProgress(int value, int size, double coins)
        {
            // Sets every step at once, without animation. With value 2 and size 4, steps 0 and 1
            // go on and steps 2 and 3 go off; fuse_1 goes on, while fuse_2 and fuse_3 go off.
            for (var i = 0; i < size; i++)
            {
                var stateName = i < value ? "on" : "off";
                Steps[i].PostStateMachineEvent(stateName);

                if (i > 0) {
                    Fuses[i - 1].PostStateMachineEvent(stateName);
                }
            }
        }

        public Task IncrementProgress(int value, int size, double coins, List<IconIndex> icons)
        {
            // A value of 0, as after the last free spin, starts no animation.
            if (value == 0) {
                return Task.CompletedTask;
            }
            
            var actions = new List<AbstractIntervalAction>();

            // The icons fill the last icons.Count steps ending at value. With value 5 and 3 icons,
            // steps 2, 3 and 4 light in that order, each after its fuse, so value must be at least
            // icons.Count.
            for (var i = 0; icons != null && i < icons.Count; i++)
            {
                if (i == 0)
                {
                    // The popup-opened message is posted once, as the first action, and is not
                    // awaited.
                    actions.Add(new FuncIntervalAction(() => {
                        _eventAggregator.SendMessageAsync(new SlotEvents.PopupIsOpened());
                    }, true));
                }

                var stepIndex = value - icons.Count + i;
                if (stepIndex > 0) {
                    actions.Add(Fuses[stepIndex-1].PostStateMachineEventAndWait("anim"));
                }

                actions.Add(GetFlyBallAction(icons[i], ProgressBall, Steps[stepIndex]));
                actions.Add(Steps[stepIndex].PostStateMachineEventAndWait("appear"));
            }

            // A null or empty icon list produces no actions, so the launcher is not started.
            if (!actions.Any()) return Task.CompletedTask;
            
            return ActionLauncher.StartActionsAsync(actions);
        }

        protected virtual AbstractIntervalAction GetFlyBallAction(IconIndex icon, ControlNode progressBall, ControlNode target)
        {
            // The step's world position is converted into the ball parent's local space once, when
            // the sequence is built.
            var targetPosition = progressBall.Parent.TransformModel.InvertTransformVector(target.TransformModel.WorldTransform.Position);
            
            // Places the ball at the icon's middle, starts its show state, and moves it in a
            // straight line to the step over the length of the show state.
            return new SequenceInterval
            (
                new FuncIntervalAction(() => {
                    progressBall.TransformModel.Position = _reelEngine.GetIconMiddlePosition(icon);
                }, true),
                new FuncIntervalAction(() => {
                    progressBall.PostStateMachineEvent("show");
                }, true),
                new MoveToPositionActionV3(progressBall, targetPosition, _progressBallDuration).WithInterpolateFunction(Vector2D.LinearInterpolation)
            );
        }
        
        public void SetActive(bool isEnable) {
            Panel.PostStateMachineEvent(isEnable ? "show" : "hide");
        }
        
        public void Skip() { }

        /// <summary>
        /// Returns one action for the caller to run. It puts the dynamite on the step and waits for
        /// the fuse before that step to burn, or for the same burn length at step 0. It then
        /// triggers the step's explode state, waits the explode length minus 100 ms, turns the
        /// dynamite on, and flies it to position in 975 ms.
        /// </summary>
        public AbstractIntervalAction FallDynamite(int stepIndex, int dinamiteIndex, Vector2D position)
        {
            var ball = Dynamites[dinamiteIndex];
            // position is in world space and is converted into the dynamite parent's local space
            // before the move.
            var dynamitePosition = ball.Parent.CalculateWorldToLocal(position);
            
            var delay = stepIndex > 0 ?
                Fuses[stepIndex-1].PostStateMachineEventAndWait(BurnState) :
                new EmptyIntervalAction(_fuseBurnDuration);
            
            return new SeriesAction(new List<AbstractIntervalAction> {
                new FuncIntervalAction(() => ball.TransformModel.Position = Steps[stepIndex].TransformModel.Position, true),
                delay,
                new FuncIntervalAction(() => Steps[stepIndex].PostStateMachineEvent(ExplodeState), true),
                new EmptyIntervalAction(_explodeStateDuration - 100),
                new FuncIntervalAction(() => { ball.PostStateMachineEvent("on"); }, true),
                new MoveToPositionActionV3(ball, dynamitePosition, FlyDynamitesDuration).WithInterpolateFunction(Vector2D.LinearInterpolation)
            });
        }
    }
}
