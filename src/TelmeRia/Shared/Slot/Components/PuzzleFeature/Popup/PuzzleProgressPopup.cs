/*
 * Shows the puzzle map popup: a picture chosen by index, a row of checkpoint items, a countdown to
 * the feature timer's start and an instruction page with the minimum bet. After construction,
 * PostInitialize must run before ShowWithAnimation or ShowWithoutAnimation, since it creates the
 * countdown and the action launcher. The animated path queues scene state events as a chain of
 * interval actions, while the plain path posts them at once. The back, close and start buttons all
 * close the popup, and Dispose removes the subscriptions and ends a running chain.
 */
namespace TelmeRia.Shared.Slot.Components.PuzzleFeature.Popup
{
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using ZALVETIA.Common.UI.UserInterface.Popups;
    using TelmeRia.Core.BaseGame;

    using Monosyne;
    using Monosyne.Actions;
    using Monosyne.Actions.Interval;
    using Monosyne.Ext;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Widgets;

    using Slots.Common.Scene.Resources.Slot;
    using Slots.Common.Utils;

    /// <summary>
    /// Scene loaded for this popup; the ids looked up in InitializeComponents must exist in it.
    /// </summary>
    [SlotResource("slot/progress_map/puzzle.object")]
    class PuzzleProgressPopup : PopupV3Layout<Unit>
    {
        private const string DisappearState = "disappear";
        private const string NextState = "next";
        private const string NextAnimState = "next_anim";

        /// <summary>
        /// Runs the animation chain on the frame pulse; created in PostInitialize and ended in
        /// Dispose if still started.
        /// </summary>
        private ActionLauncher _actionLauncher;

        private Countdown _countdown;

        private ButtonNode _closeButton;
        private ButtonNode _infoButton;
        private ButtonNode _startButton;
        private ButtonNode _backButton;
        private ButtonNode _instructionBackButton;
        private ControlNode[] _items;

        private ControlNode _info;
        private ControlNode _puzzleOpenedTooltip;
        private AbstractTextRendererNode _timerScene;
        private AbstractTextRendererNode _puzzleOpenedTooltipText;

        /// <summary>
        /// Minimum bet truncated to whole coins, shown when the info page opens.
        /// </summary>
        private long _minBetToActivate;

        /// <summary>
        /// Created once per popup; the panel sends it with ShowPopupV3Event and awaits its task
        /// before disposing the popup.
        /// </summary>
        public TaskCompletionSource<bool> ShowCompletionSource { get; }

        public PuzzleProgressPopup(ContainerNode node) : base(node)
        {
            this.ShowCompletionSource = new TaskCompletionSource<bool>();
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            
            this._info = this.FindById<ControlNode>("info");
            this._instructionBackButton = this._info.FindById<ButtonNode>("btn_back");

            this._startButton = this.FindById<ButtonNode>("start");
            this._infoButton = this.FindById<ButtonNode>("btn_inf");
            this._backButton = this.FindById<ButtonNode>("back_to_game");
            this._closeButton = this.FindById<ButtonNode>("btn_cls");

            // Start uses the same handler as close, so here it only closes the popup.
            this._backButton.Clicked += OnCloseButtonClicked;
            this._closeButton.Clicked += OnCloseButtonClicked;
            this._startButton.Clicked += OnCloseButtonClicked;

            this._infoButton.Clicked += OnInfoButtonClicked;
            this._instructionBackButton.Clicked += OnInstructionBackButtonClicked;

            // Checkpoint markers found by the item_ name pattern; the checkpoint indexes passed to
            // the Show methods are positions in this array.
            this._items = Utils.FindAllByPattern<ControlNode>(this._sceneObject, "item_{0}").ToArray();
            this._timerScene = this.FindById<AbstractTextRendererNode>("timer_txt");
            this._puzzleOpenedTooltip = this.FindById<ControlNode>("WinCont");
            // The tooltip is optional in the scene, so its text lookup is skipped when the
            // container is missing, and ShowWithAnimation checks it for null.
            this._puzzleOpenedTooltipText = this._puzzleOpenedTooltip?.FindById<AbstractTextRendererNode>("WinTxt");
        }

        public void PostInitialize(PuzzleProgressFeatureTimer timer, CancellationTokenSource cancellationTokenSource)
        {
            // Counts down to the timer's start time using local time; the second callback writes
            // the remaining span in hours format and the third writes zero.
            this._countdown = new Countdown(
                () => timer.StartDateTime - DateTime.Now,
                timeSpan =>
                {
                    this._timerScene.TextRenderer.Text = timeSpan.ToTimeWithTotalHoursString();
                },
                () =>
                {
                    this._timerScene.TextRenderer.Text = TimeSpan.Zero.ToTimeWithTotalHoursString();
                });

            // The countdown advances only on frame pulses; Unsubscribe removes this handler.
            this.FramePulse.FramePulsate += this.OnFramePulsate;

            this._actionLauncher = new ActionLauncher(this.FramePulse, cancellationTokenSource);
        }

        public void ShowWithAnimation(
            int relativeProgress, 
            double minBetToActivate, 
            int nextProgressiveSize, 
            int pictureIndex, 
            int nextCheckpointIndex, 
            int passedProgressiveSize, 
            int passedCheckpointIndex, 
            double puzzleOpeningPrizeValue)
        {
            // Fractions are dropped, e.g. 1500.7 becomes 1500.
            this._minBetToActivate = (long)minBetToActivate;

            var actions = new System.Collections.Generic.List<AbstractIntervalAction>();

            // Each step is an immediate action or a wait for a state event, so the picture, the
            // hidden checkpoints, the passed one and the next one animate strictly in order.
            var showImage = new FuncIntervalAction(() => this._sceneObject.PostStateMachineEvent($"show_{pictureIndex}"), true);
            actions.Add(showImage);

            for (var i = 0; i < this._items.Length; i++)
            {
                var closureI = i;

                // Items before the passed checkpoint are hidden at once; the passed one shows its
                // full count, e.g. 50/50, and then plays its disappear state.
                if (closureI < passedCheckpointIndex)
                {
                    //скрыть сразу
                    var action = new FuncIntervalAction(() => this._items[closureI].PostStateMachineEvent("hide"), true);
                    actions.Add(action);
                }
                else if (closureI == passedCheckpointIndex)
                {
                    //прошли, но не засчитываем
                    var number = new FuncIntervalAction(
                        () => this.SetText(this._items[closureI], $"{passedProgressiveSize}/{passedProgressiveSize}"),
                        true);
                    actions.Add(number);

                    //дисаперар
                    actions.Add(this._items[closureI].PostStateMachineEventAndWait(DisappearState));

                    // The prize tooltip appears only when another checkpoint follows and the scene
                    // has a tooltip.
                    if (nextCheckpointIndex != -1 && this._puzzleOpenedTooltip != null)
                    {
                        var puzzlePrize = new FuncIntervalAction(
                            () =>
                                {
                                    this._puzzleOpenedTooltipText.TextRenderer.Text = puzzleOpeningPrizeValue.ToShortenedStringEx();
                                },
                            true);

                        actions.Add(puzzlePrize);
                        actions.Add(this._puzzleOpenedTooltip.PostStateMachineEventAndWait("on"));
                    }
                }
                else if (closureI == nextCheckpointIndex)
                {
                    //текущий свет
                    var number =
                        new FuncIntervalAction(
                            () => this.SetText(this._items[closureI], $"{relativeProgress}/{nextProgressiveSize}"),
                            true);
                    // The next checkpoint shows its progress, e.g. 0/200, then plays next_anim;
                    // items after it are left unchanged.
                    actions.Add(number);

                    //некст
                    actions.Add(this._items[closureI].PostStateMachineEventAndWait(NextAnimState));
                }
            }

            // No next checkpoint means the last one was passed, so the chain ends by starting the
            // mini game state for this picture.
            if (nextCheckpointIndex == -1)
            {
                actions.Add(new FuncIntervalAction(() => this._sceneObject.PostStateMachineEvent($"start_minigame_{pictureIndex}"), true));
            }

            //пуск
            this._actionLauncher.StartActionsAsync(actions);
        }

        public void ShowWithoutAnimation(
            int relativeProgress,
            double minBetToActivate,
            int nextProgressiveSize,
            int pictureIndex,
            int nextCheckpointIndex)
        {
            // Without animation the picture and checkpoint states are posted at once, with no
            // passed-checkpoint step or prize tooltip.
            this._sceneObject.PostStateMachineEvent($"show_{pictureIndex}");
            this._minBetToActivate = (long)minBetToActivate;

            for (var i = 0; i < this._items.Length; i++)
            {
                // Items before the next checkpoint are hidden, the next one takes the next state
                // with its count, and later items are left unchanged.
                if (i < nextCheckpointIndex)
                {
                    this._items[i].PostStateMachineEvent("hide");   //скрыть сразу
                }
                else if (i == nextCheckpointIndex)
                {
                    this._items[i].PostStateMachineEvent(NextState);
                    //текущий свет
                    this.SetText(this._items[i], $"{relativeProgress}/{nextProgressiveSize}");
                }
            }
        }

        private void SetText(AbstractNode item, string text)
        {
            // Each item must contain a text node with id item_txt.
            item.FindById<AbstractTextRendererNode>("item_txt").TextRenderer.Text = text;
        }

        private void OnFramePulsate(float f)
        {
            // Null after Dispose, so a late pulse does nothing.
            this._countdown?.Update();
        }

        private void OnInstructionBackButtonClicked()
        {
            this._info.PostStateMachineEvent("hide");
        }

        private void OnInfoButtonClicked()
        {
            this._info.PostStateMachineEvent("show_instraction");

            // The text is filled after the state event, using the bet stored by the last Show
            // call.
            this._info.FindById<AbstractTextRendererNode>("txt_coins").TextRenderer.Text = this._minBetToActivate.ToCommaSeparatedString();
        }

        private void OnCloseButtonClicked()
        {
            this.Close();
        }

        private void Unsubscribe()
        {
            this._closeButton.Clicked -= OnCloseButtonClicked;
            this._startButton.Clicked -= OnCloseButtonClicked;
            this._backButton.Clicked -= OnCloseButtonClicked;
            this._infoButton.Clicked -= OnInfoButtonClicked;
            this._instructionBackButton.Clicked -= OnInstructionBackButtonClicked;

            this.FramePulse.FramePulsate -= this.OnFramePulsate;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removes the handlers added in InitializeComponents and PostInitialize.
                this.Unsubscribe();

                // A chain still running when the popup is disposed is ended.
                if (this._actionLauncher != null && this._actionLauncher.Started)
                {
                    this._actionLauncher.End();
                }

                this._countdown = null;
            }

            base.Dispose(disposing);
        }
    }
}
