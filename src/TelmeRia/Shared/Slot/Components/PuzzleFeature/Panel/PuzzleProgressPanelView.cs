/*
 * Attaches the puzzle progress scene to its holder in the slot scene, then finds every node it
 * needs by id, so Initialize must run before any other member. Animations run as interval actions
 * on one shared ActionLauncher. IncrementProgress queues ball flights in batches and then a step
 * that writes the bar and its text. Skip and Deinitialize end those actions. A countdown to the
 * feature timer's start runs on every frame pulse until Deinitialize unhooks it together with the
 * map button's click.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.Components.ProgressPanel;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Utils;

namespace TelmeRia.Shared.Slot.Components.PuzzleFeature.Panel
{
    /// <summary>
    /// The puzzle feature's panel: the progress map scene placed in its holder of the slot scene, with
    /// the progress bar and its "value/size" text, the map button, the let's-play button and its
    /// effect, the feature timer's text and the balls that fly collected icons from the reels to the
    /// map button, as many at once as there are balls.
    /// </summary>
    internal class PuzzleProgressPanelView : IProgressPanelView
    {
        /// <summary>
        /// Raised with false by a click on the map button.
        /// </summary>
        public event Action<bool> OpenMapRequested;

        protected IReelEngine ReelEngine;
        protected ActionLauncher ActionLauncher;
        protected AbstractNode ProgressMapScene;
        protected ControlNode Panel;
        protected ButtonNode OpenMapButton;
        protected ButtonNode LetsPlayButton;
        protected ControlNode LetsPlayEffect;

        private ProgressBarNode _progress;
        private AbstractTextRendererNode _valueText;
        private ControlNode[] _progressBalls;
        private AbstractTextRendererNode _timerText;
        private Countdown _countdown;
        private IFramePulse _framePulse;

        protected virtual string ProgressMapHolderName => "progress_map_holder";

        public virtual void Initialize(ProgressPanelViewParameters parameters)
        {
            // The cast throws InvalidCastException unless the parameters are
            // PuzzleProgressPanelViewParameters.
            var puzzleParameters = (PuzzleProgressPanelViewParameters)parameters;
            ReelEngine = puzzleParameters.ReelEngine;
            _framePulse = parameters.FramePulse;
            ActionLauncher = new ActionLauncher(parameters.FramePulse, parameters.CancellationTokenSource);

            ProgressMapScene = GetProgressMapScene(parameters);
            // The scene goes under the holder named by ProgressMapHolderName, which a subclass can
            // change, before any node is looked up.
            parameters.MachineEnvironment.SlotScene.FindById<ContainerNode>(ProgressMapHolderName).AddChild(ProgressMapScene);

            Panel = ProgressMapScene.FindById<ControlNode>("progress_bar");
            _progress = Panel.FindById<ProgressBarNode>("progress");
            _valueText = Panel.FindById<AbstractTextRendererNode>("value_txt");
            LetsPlayButton = ProgressMapScene.FindById<ButtonNode>("btn_lets_play");
            LetsPlayEffect = ProgressMapScene.FindById<ControlNode>("lets_play_effect");
            // The number of balls found is how many icons can fly at once; with none,
            // IncrementProgress only updates the bar.
            _progressBalls = ProgressMapScene.FindAllByPattern<ControlNode>("progress_ball{0}").ToArray();

            // OpenMapButton is set here and subscribed to on the next line, so an override must
            // still assign it.
            InitializePuzzle();
            OpenMapButton.Clicked += OnOpenMapRequested;
            InitializeTimer(puzzleParameters.FeatureTimer);
        }

        protected virtual AbstractNode GetProgressMapScene(ProgressPanelViewParameters parameters)
        {
            return parameters.MachineEnvironment.SlotScene.FindById<ControlNode>("progress_map");
        }

        protected virtual void InitializePuzzle()
        {
            OpenMapButton = ProgressMapScene.FindById<ButtonNode>("btn_map");
        }

        /// <summary>
        /// Shows the time left to the feature timer's start date, updated every frame.
        /// </summary>
        protected virtual void InitializeTimer(PuzzleProgressFeatureTimer timerManager)
        {
            _timerText = ProgressMapScene.FindById<AbstractTextRendererNode>("timer_txt");
            // The first delegate gives the time left as the start date minus local now, the second
            // writes it as text, and the third writes zero.
            _countdown = new Countdown(
                () => timerManager.StartDateTime - DateTime.Now,
                timeLeft => _timerText.TextRenderer.Text = timeLeft.ToTimeWithTotalHoursString(),
                () => _timerText.TextRenderer.Text = TimeSpan.Zero.ToTimeWithTotalHoursString());
            _framePulse.FramePulsate += OnFramePulsate;
        }

        /// <summary>
        /// A click on the map button asks for the map, not opened automatically.
        /// </summary>
        protected virtual void OnOpenMapRequested()
        {
            OpenMapRequested?.Invoke(false);
        }

        public void InitProgress(int value, int size, double coinsPrizePool)
        {
            SetProgress(value, size);
        }

        /// <summary>
        /// Flies the icons to the map button, then shows the new progress.
        /// </summary>
        public Task IncrementProgress(int value, int size, double coins = 0, List<IconIndex> icons = null)
        {
            var actions = new List<AbstractIntervalAction>();
            // With null icons or no balls, no flight is queued, but the progress step below still
            // runs.
            if (icons != null && _progressBalls.Length > 0)
            {
                // Icons go out in batches of the ball count, each batch in parallel and the
                // batches one after another. With 5 icons and 2 balls, i takes 0, 2 and 4, giving
                // groups of icons 0–1, 2–3 and icon 4 alone. The ball index is the icon's position
                // inside its batch.
                for (var i = 0; i < icons.Count; i += _progressBalls.Length)
                {
                    actions.Add(new ParallelInterval(icons.Skip(i).Take(_progressBalls.Length)
                        .Select((icon, ball) => GetFlyBallAction(icon, _progressBalls[ball])).ToList()));
                }
            }

            // Queued last, so the new value appears only after every flight has ended.
            actions.Add(new FuncIntervalAction(() => SetProgress(value, size), true));

            return ActionLauncher.StartActionsAsync(actions);
        }

        protected virtual AbstractIntervalAction GetFlyBallAction(IconIndex icon, ControlNode progressBall)
        {
            // Each ball jumps to its icon's position on the reels, plays "show" and waits for it,
            // moves to the map button in 512 ms, and goes back to "default" so it can be reused.
            return new SequenceInterval(
                new FuncIntervalAction(() => progressBall.TransformModel.Position = ReelEngine.GetIconPositionOnReels(icon), true),
                progressBall.PostStateMachineEventAndWait("show"),
                new MoveToObjectV3(progressBall, OpenMapButton) { DurationInMilliseconds = 512 },
                new FuncIntervalAction(() => progressBall.PostStateMachineEvent("default"), true));
        }

        /// <summary>
        /// The panel shows the feature active ("on") or not ("off"); a change to active plays the
        /// let's-play effect.
        /// </summary>
        public virtual void ActivateFeature(PuzzleProgressFeatureStatus status, PuzzleProgressFeatureStatus previousStatus, bool showAnimation)
        {
            Panel.PostStateMachineEvent(status.IsActiveState() ? "on" : "off");
            if (showAnimation)
            {
                // LetsPlayEffect may be absent from the scene; the null-conditional skips it then.
                LetsPlayEffect?.PostStateMachineEvent("on");
            }
        }

        public void EnableFeatureActivation(bool isEnable, PuzzleProgressFeatureStatus status)
        {
            // The button stays enabled only when activation is allowed and the status is active.
            LetsPlayButton.Disabled = !isEnable || !status.IsActiveState();
        }

        public void SetActive(bool isEnable)
        {
            OpenMapButton.Disabled = !isEnable;
        }

        public void Skip()
        {
            ActionLauncher.End();
        }

        public void Deinitialize()
        {
            OpenMapButton.Clicked -= OnOpenMapRequested;
            _framePulse.FramePulsate -= OnFramePulsate;
            // Ends the launcher only if it has started.
            if (ActionLauncher.Started)
            {
                ActionLauncher.End();
            }
        }

        private void OnFramePulsate(float time)
        {
            // _countdown stays null if an override of InitializeTimer does not create it.
            _countdown?.Update();
        }

        private void SetProgress(int value, int size)
        {
            _progress.Numeric.SetValues(0.0f, value, size);
            // For example, value 3 and size 10 show "3/10".
            _valueText.TextRenderer.Text = $"{value}/{size}";
        }
    }
}
