/*
 * Drives a progress panel in a scene object by sending named events to the state machines of its
 * child nodes, and reports its button clicks through three events. A progress update runs as a
 * chain: UpdateProgressAsync stores the target and fires the "on" event of the progress-updated
 * animation. That animation's "flyItems" event starts the item-collect animation, whose
 * "starsFilledProgressBar" event animates the bar and whose "starsAnimEnd" event completes the
 * returned task. _currentProgress, _linkedCts and _progressAnimationTcs are shared along this
 * chain, so the handlers expect UpdateProgressAsync to have run first. Tooltips hide themselves
 * after a one-shot timer or on any touch.
 */
using Monosyne;
using Monosyne.Components;
using Monosyne.Events.Filters;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Input;
using Monosyne.Renderers;
using Monosyne.Scene.Common;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Utils;
using Newtonsoft.Json;
using Slots.Common;
using Slots.Common.Helpers;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using XLog;
using CancellationTokenSource = System.Threading.CancellationTokenSource;

namespace ZALVETIA.Common.UI.UserInterface.Contests.Panels
{
    [DynamicSceneResource("{ReadySetShowMaze}/ProgressionPanel/progressionPanel@.object", SceneAspect.ReelsEngine)]
    public class AccumulatedProgressPanelUiControl : UiControl, ILeftSideGamePanelUiControl
    {
        /// <summary>
        /// Holds the same strings that the methods below pass to the child state machines as event
        /// names.
        /// </summary>
        public static class States
        {
            public const string Active = "active";
            public const string FullBar = "fullBar";
            public const string Disabled = "disabled";
            public const string Hide = "hide";
            public const string Start = "start";
            public const string Up = "up";
            public const string Dis = "dis";
            public const string Show = "show";
            public const string Hours = "hours";
            public const string Days = "days";
            public const string GoPlay = "goPlay";
            public const string Buy = "buy";
            public const string Default = "default";
            public const string Increase = "increase";
            public const string Off = "off";
            public const string On = "on";
        }

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(AccumulatedProgressPanelUiControl));

        /// <summary>
        /// Duration passed to the bar action for a normal progress animation; the reset animation
        /// uses the shorter value below.
        /// </summary>
        private const int ProgressAnimationDuration = 500;
        private const int ProgressResetAnimationDuration = 300;
        /// <summary>
        /// Delay before a shown tooltip hides itself; the timer is built with this value in Once
        /// mode.
        /// </summary>
        private const int InfoTooltipShowDelayMs = 6000;

        /// <summary>
        /// Created once and reused; ShowInfoTooltip attaches the Elapsed handler and
        /// StopTooltipTimer detaches it, so at most one subscription exists at a time.
        /// </summary>
        private readonly GameTimer _infoTooltipTimer;
        /// <summary>
        /// Cancelled on dispose and linked into every _linkedCts, so disposing the panel stops any
        /// animation still awaiting a token.
        /// </summary>
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();

        /// <summary>
        /// Replaced on each UpdateProgressAsync call and linked to both the caller's token and
        /// _cts; it is null until the first such call.
        /// </summary>
        private CancellationTokenSource _linkedCts;
        /// <summary>
        /// Target value the bar animates toward. SetProgress only writes it, so a new value takes
        /// effect when the next bar animation reads it.
        /// </summary>
        private float _currentProgress;
        private bool _isDisabledMode;
        private long _minBetValue;

        /// <summary>
        /// Completed by the "starsAnimEnd" event; UpdateProgressAsync hands out its task and
        /// replaces it on each call.
        /// </summary>
        private TaskCompletionSource _progressAnimationTcs;

        public event Action BtnGoToBoardClicked;
        public event Action BtnShowOfferClicked;
        public event Action BtnTutorialClicked;

        /// <summary>
        /// Set by UpdateProgressAsync and cleared by "starsAnimEnd" or StopAnimations.
        /// </summary>
        public bool IsProgressAnimation { get; private set; }
        public bool IsResetBarAnimation { get; private set; }
        public float ProgressBarMaxValue => _progressBar.Numeric.Max;

        public AccumulatedProgressPanelUiControl(ContainerNode rootNode) : base(rootNode)
        {
            _infoTooltipTimer = new GameTimer(InfoTooltipShowDelayMs, GameTimer.TimerMode.Once);
        }

        /// <summary>
        /// Horizontal space the panel takes, read from its bounding rectangle width.
        /// </summary>
        public float Offset => BoundingRect.Width;

        public bool IsDisabledMode => _isDisabledMode;

        /// <summary>
        /// Wires the button clicks and the three animation events that form the progress chain. The
        /// async lambdas are async void, so cancellation is caught inside them rather than escaping
        /// to whoever raised the event.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();

            _btnGoToBoard.Clicked += GoToBoardEventInvoke;
            _btnGoToBuyMore.Clicked += () => BtnShowOfferClicked?.Invoke();

            // Step one of the chain: the fly-out of the big item starts the item-collect
            // animation.
            _progressUpdatedAnimation.EventFilters.Add(new EventFilterByEventName("flyItems",
                new Action(async () =>
                {
                    try { await ProgressItemCollectAsync(); }
                    catch (OperationCanceledException) { }
                })));

            // Step two: when the items reach the bar, the bar animates to the stored target.
            _itemCollect.EventFilters.Add(new EventFilterByEventName("starsFilledProgressBar",
                new Action(async () =>
                {
                    try { await AnimateProgressBarAsync(); }
                    catch (OperationCanceledException) { }
                })));

            // Step three: TrySetResult is used, so a repeated event does not throw on an already
            // completed task.
            _itemCollect.EventFilters.Add(new EventFilterByEventName("starsAnimEnd", new Action(() =>
            {
                IsProgressAnimation = false;
                _progressAnimationTcs.TrySetResult();
            })));

            _btn_info.Clicked += () => BtnTutorialClicked?.Invoke();
        }

        /// <summary>
        /// Snaps the bar to the stored target with no animation.
        /// </summary>
        public void SetInitialProgressBarState()
        {
            _progressBar.Numeric.Value = _currentProgress;
        }

        /// <summary>
        /// Only clears the two flags; it does not cancel running actions or complete the pending
        /// progress task.
        /// </summary>
        public void StopAnimations()
        {
            IsProgressAnimation = false;
            IsResetBarAnimation = false;
        }

        /// <summary>
        /// Animates from the value the bar shows now to _currentProgress. If the token is cancelled
        /// during the action, the await throws, and the shimmer after it does not start.
        /// </summary>
        private async Task AnimateProgressBarAsync()
        {
            if (_linkedCts.IsCancellationRequested) return;

            var action = _progressBar.GetAnimateProgressBarValueAction(_progressBar.Numeric.Value, _currentProgress,
                ProgressAnimationDuration);

            await _progressBar.StartActionAsync(action, _linkedCts.Token);

            ProgressBarshimer_Start();
        }

        private Task ProgressItemCollectAsync()
        {
            // Raising the draw order keeps the collected items drawn above the rest of the panel
            // while they fly.
            _itemCollect.DrawOrder = int.MaxValue;
            return _itemCollect.PostStateMachineEventAsync("on", _linkedCts.Token);
        }

        /// <summary>
        /// Plays a full cycle: fill to full, lightning, drop to empty, then refill to the remainder
        /// while the spin count rises. Example: target 200 and remainder 50 leave the bar at 0.25
        /// after the reset.
        /// </summary>
        public async Task ShowResetBarAnimationAsync(double target, double remainder, int spinsCount,
            bool showAccumulateSpinsTooltip,
            CancellationToken cancellationToken)
        {
            try
            {
                IsResetBarAnimation = true;

                // Runs the whole progress chain to 1 first. This also replaces _linkedCts, which
                // is why the token is read only after this await.
                await UpdateProgressAsync(1d, cancellationToken);

                // Linked to the caller's token and to _cts, so either one cancels the remaining
                // steps.
                var token = _linkedCts.Token;

                // Stores the bar maximum as the target so that later reads of _currentProgress
                // match the full bar shown here.
                SetProgress(ProgressBarMaxValue);
                GameProgress_FullBar();

                // Lighting effect starts

                await _lightning.PostStateMachineEventAsync("start", token).WithCancellation(token);

                // Lighting effect ends

                GameProgress_Active();

                // Progress bar reset to 0

                SetProgress(_progressBar.Numeric.Min);

                // The bar still shows its full value here, so this animates it down to the minimum
                // over the shorter reset duration.
                var action = _progressBar.GetAnimateProgressBarValueAction(_progressBar.Numeric.Value, _currentProgress,
                    ProgressResetAnimationDuration);

                await _progressBar.StartActionAsync(action, token).WithCancellation(token);

                SetExtraWheelsCount(spinsCount);
                // A target of zero or less gives 0 instead of dividing by it.
                SetProgress(target > 0d ? remainder / target : 0d);

                if (showAccumulateSpinsTooltip)
                    ShowInfoTooltip(true);

                // With a remainder left, the spin-count increase and the refill run at the same
                // time; with none, only the count animates.
                if (_currentProgress > 0f)
                    await Task.WhenAll(IncreaseSpinsAmountAsync(), AnimateProgressBarAsync());
                else
                    await IncreaseSpinsAmountAsync();

                GameProgress_Active();

                IsResetBarAnimation = false;
            }
            catch (OperationCanceledException)
            {
                // Only cancellation is handled: the bar returns to its active state and the reset
                // flag is cleared so callers do not wait on it.
                GameProgress_Active();
                IsResetBarAnimation = false;
            }
        }

        /// <summary>
        /// Awaitable form of the "increase" event, unlike WheelsQuantity_Increase, which sends it
        /// without waiting.
        /// </summary>
        private Task IncreaseSpinsAmountAsync()
        {
            return _wheelsQuantity.PostStateMachineEventAsync("increase", _linkedCts.Token);
        }

        private void GoToBoardEventInvoke()
        {
            BtnGoToBoardClicked?.Invoke();
        }

        /// <summary>
        /// Also used as a general "clear tooltips" step. Detaching the timer and touch handlers
        /// first means repeated calls never stack handlers, and only tooltips currently in "show"
        /// are sent "hide".
        /// </summary>
        private void OnInfoTooltipTimerElapsed()
        {
            StopTooltipTimer();

            if (_infoTooltip.IsInState("show"))
                InfoTooltip_Hide();

            if (_tooltip_bet.IsInState("show"))
                TooltipBet_Hide();

            if (_tooltip_collectWeels.IsInState("show"))
                TooltipCollectWeels_Hide();
        }

        /// <summary>
        /// Stores the value only; nothing on screen changes until a bar animation or
        /// SetInitialProgressBarState reads it.
        /// </summary>
        public void SetProgress(double progress)
        {
            _currentProgress = (float) progress;
        }

        /// <summary>
        /// Negative spans are ignored. Under a day the hours view shows zero-padded fields, so 5h
        /// 3m 7s gives "05", "03", "07". Otherwise the days view rounds up: 1.5 days gives "2
        /// DAYS", exactly one day gives "1 DAY", and a zero span falls through to "0 DAY".
        /// </summary>
        public void UpdateTimer(TimeSpan timeSpan)
        {
            if (timeSpan.TotalDays < 0) return;

            if (timeSpan.Days == 0 && timeSpan.TotalHours > 0)
            {
                Timer_Hours();

                _txtHours.TextRenderer.Text = $"{timeSpan.Hours:00}";
                _txtMinutes.TextRenderer.Text = $"{timeSpan.Minutes:00}";
                _txtSeconds.TextRenderer.Text = $"{timeSpan.Seconds:00}";
            }
            else
            {
                Timer_Days();

                var daysAmount = timeSpan.TotalDays;
                var daysInText = Math.Ceiling(daysAmount)
                                     .ToString(CultureInfo.InvariantCulture) +
                                 (daysAmount > 1 ? " DAYS" : " DAY");

                _txtDays.TextRenderer.Text = daysInText;
            }
        }

        public void HideExtraWheelsCount()
        {
            _wheelQuantity.TextLineRenderer.Text = string.Empty;
        }

        /// <summary>
        /// Sets the bar at once and picks the full-bar state for values of 1 or more, otherwise the
        /// active state.
        /// </summary>
        public void UpdateProgressWithoutAnimation(double progress)
        {
            SetProgress(progress);
            SetInitialProgressBarState();

            if (progress >= 1d)
                GameProgress_FullBar();
            else
                GameProgress_Active();
        }

        /// <summary>
        /// Returns a task that finishes only when the item animation raises "starsAnimEnd". The new
        /// token source is set before the chain starts, so the event handlers read it.
        /// </summary>
        public Task UpdateProgressAsync(double progress, CancellationToken cancellationToken)
        {
            IsProgressAnimation = true;
            _progressAnimationTcs = new TaskCompletionSource();

            SetProgress(progress);
            SetLinkedCts(cancellationToken);

            // Logs only when the new target is above what the bar shows now.
            if (_currentProgress > _progressBar.Numeric.Value)
                Log.Info($"{nameof(UpdateProgressAsync)} : Progress updated to currentValue = {progress}");

            ProgressUpdatedAnimation_On();
            return _progressAnimationTcs.Task;
        }

        public void DisableFullProgressbarState()
        {
            GameProgress_Active();
        }

        /// <summary>
        /// Clears any open tooltip, then shows one of them. The accumulate-spins tooltip wins;
        /// otherwise disabled mode shows the bet tooltip with the stored minimum bet, and enabled
        /// mode shows the info tooltip.
        /// </summary>
        public void ShowInfoTooltip(bool isAccumulateSpins = false)
        {
            OnInfoTooltipTimerElapsed(); // clear all possible existing tooltips

            if (isAccumulateSpins)
            {
                TooltipCollectWeels_Show();
            }
            else if (_isDisabledMode)
            {
                TooltipBet_Show();
                _txt.TextRenderer.Text = _minBetValue.ToCommaSeparatedString();
            }
            else
            {
                InfoTooltip_Show();
            }

            // Hooked after the clearing call has unhooked any earlier subscription, so the timer
            // and a touch anywhere each hide the tooltip once.
            _infoTooltipTimer.Elapsed += OnInfoTooltipTimerElapsed;
            _infoTooltipTimer.Start();
            Game.Platform.TouchPanel.Down += OnTouchAnywhere;
        }

        private void OnTouchAnywhere(Touch arg1)
        {
            OnInfoTooltipTimerElapsed();
        }

        /// <summary>
        /// Detaches the touch handler as well, so touches stop hiding tooltips until the next
        /// ShowInfoTooltip.
        /// </summary>
        private void StopTooltipTimer()
        {
            Game.Platform.TouchPanel.Down -= OnTouchAnywhere;

            if (_infoTooltipTimer != null)
            {
                _infoTooltipTimer.Stop();
                _infoTooltipTimer.Elapsed -= OnInfoTooltipTimerElapsed;
            }
        }

        /// <summary>
        /// Leaving disabled mode also shows the info tooltip right away.
        /// </summary>
        public void SetEnabledPanelMode()
        {
            _isDisabledMode = false;
            GameProgress_Active();
            BtnGoToBoard_Up();
            ShowInfoTooltip(false);
        }

        /// <summary>
        /// The bet value is kept for the bet tooltip, which appears on the next ShowInfoTooltip
        /// call while in this mode.
        /// </summary>
        public void SetDisabledPanelMode(long betValue)
        {
            _minBetValue = betValue;
            _isDisabledMode = true;

            GameProgress_Disabled();
            BtnGoToBoard_Dis();
        }

        public void InitializeTutorialButton()
        {
            _btn_info.Hidden = false;
        }

        /// <summary>
        /// Any count above zero shows the play button; zero or less shows the buy button.
        /// </summary>
        public void SetExtraWheelsCount(int count)
        {
            _wheelQuantity.TextLineRenderer.Text = count.ToString();

            if (count > 0)
                ButtonStates_GoPlay();
            else
                ButtonStates_Buy();
        }

        /// <summary>
        /// Either the caller's token or disposal of the panel cancels the linked token.
        /// </summary>
        private void SetLinkedCts(CancellationToken cancellationToken)
        {
            _linkedCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, _cts.Token);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Cancelled before disposal so that linked tokens see the cancellation.
                _cts.Cancel();
                _cts.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Each method from here on sends one named event to one child node's state machine and
        /// returns without waiting for the transition.
        /// </summary>
        public void GameProgress_Active()
        {
            _gameProgress.StateMachine.SendEvent("active");
        }

        public void GameProgress_FullBar()
        {
            _gameProgress.StateMachine.SendEvent("fullBar");
        }

        public void GameProgress_Disabled()
        {
            _gameProgress.StateMachine.SendEvent("disabled");
        }

        public void ProgressBarshimer_Hide()
        {
            _progressBarshimer.StateMachine.SendEvent("hide");
        }

        public void ProgressBarshimer_Start()
        {
            _progressBarshimer.StateMachine.SendEvent("start");
        }

        public void LightningActive_Hide()
        {
            _lightningActive.StateMachine.SendEvent("hide");
        }

        public void LightningActive_Start()
        {
            _lightningActive.StateMachine.SendEvent("start");
        }

        public void Shimer_Hide()
        {
            _shimer.StateMachine.SendEvent("hide");
        }

        public void Shimer_Start()
        {
            _shimer.StateMachine.SendEvent("start");
        }

        public void Lightning_Hide()
        {
            _lightning.StateMachine.SendEvent("hide");
        }

        public void Lightning_Start()
        {
            _lightning.StateMachine.SendEvent("start");
        }

        public void BtnGoToBoard_Up()
        {
            _btnGoToBoard.StateMachine.SendEvent("up");
        }

        public void BtnGoToBoard_Dis()
        {
            _btnGoToBoard.StateMachine.SendEvent("dis");
        }

        public void TapToPlayContainer_Hide()
        {
            _tapToPlayContainer.StateMachine.SendEvent("hide");
        }

        public void TapToPlayContainer_Show()
        {
            _tapToPlayContainer.StateMachine.SendEvent("show");
        }

        /// <summary>
        /// Selects which timer layout is visible; UpdateTimer calls these before writing the
        /// matching text fields.
        /// </summary>
        public void Timer_Hours()
        {
            _timer.StateMachine.SendEvent("hours");
        }

        public void Timer_Days()
        {
            _timer.StateMachine.SendEvent("days");
        }

        public void BtnInfo_Up()
        {
            _btn_info.StateMachine.SendEvent("up");
        }

        public void BtnGoToBuyMore_Up()
        {
            _btnGoToBuyMore.StateMachine.SendEvent("up");
        }

        /// <summary>
        /// Chosen by SetExtraWheelsCount based on whether any spins remain.
        /// </summary>
        public void ButtonStates_GoPlay()
        {
            _buttonStates.StateMachine.SendEvent("goPlay");
        }

        public void ButtonStates_Buy()
        {
            _buttonStates.StateMachine.SendEvent("buy");
        }

        public void WheelsQuantity_Default()
        {
            _wheelsQuantity.StateMachine.SendEvent("default");
        }

        public void WheelsQuantity_Increase()
        {
            _wheelsQuantity.StateMachine.SendEvent("increase");
        }

        /// <summary>
        /// The hide methods for the three tooltips are called by OnInfoTooltipTimerElapsed, and the
        /// show methods by ShowInfoTooltip.
        /// </summary>
        public void InfoTooltip_Hide()
        {
            _infoTooltip.StateMachine.SendEvent("hide");
        }

        public void InfoTooltip_Show()
        {
            _infoTooltip.StateMachine.SendEvent("show");
        }

        public void TooltipBet_Hide()
        {
            _tooltip_bet.StateMachine.SendEvent("hide");
        }

        public void TooltipBet_Show()
        {
            _tooltip_bet.StateMachine.SendEvent("show");
        }

        public void TooltipCollectWeels_Hide()
        {
            _tooltip_collectWeels.StateMachine.SendEvent("hide");
        }

        public void TooltipCollectWeels_Show()
        {
            _tooltip_collectWeels.StateMachine.SendEvent("show");
        }

        public void ItemCollect_Off()
        {
            _itemCollect.StateMachine.SendEvent("off");
        }

        public void ItemCollect_On()
        {
            _itemCollect.StateMachine.SendEvent("on");
        }

        public void ProgressUpdatedAnimation_Off()
        {
            _progressUpdatedAnimation.StateMachine.SendEvent("off");
        }

        public void ProgressUpdatedAnimation_On()
        {
            _progressUpdatedAnimation.StateMachine.SendEvent("on");
        }

        public void ProgressSound_Default()
        {
            _progressSound.StateMachine.SendEvent("default");
        }

        public void ProgressSound_On()
        {
            _progressSound.StateMachine.SendEvent("on");
        }

        /// <summary>
        /// Resolves nodes by id; each parent is found before the lookups inside it. The base call
        /// comes last, after every field is set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _gameProgress = _sceneObject.FindById<ControlNode>("gameProgress");
            _btnGoToBuyMore = _sceneObject.FindById<ButtonNode>("btnGoToBuyMore");
            _wheelsQuantity = _sceneObject.FindById<ControlNode>("wheelsQuantity");
            _infoTooltip = _sceneObject.FindById<ControlNode>("infoTooltip");
            _tooltip_bet = _sceneObject.FindById<ControlNode>("tooltip_bet");
            _tooltip_collectWeels = _sceneObject.FindById<ControlNode>("tooltip_collectWeels");
            _renderTargetIcon = _sceneObject.FindById<RenderTargetNode>("RenderTargetIcon");
            _itemCollect = _sceneObject.FindById<ControlNode>("itemCollect");
            _progressUpdatedAnimation = _sceneObject.FindById<ControlNode>("progressUpdatedAnimation");
            _progressSound = _sceneObject.FindById<ControlNode>("progressSound");
            // These lookups search inside gameProgress, and later ones inside progressBar. The id
            // "shimer" exists in both, and the scope decides which node each field gets.
            _progressBar = _gameProgress.FindById<ProgressBarNode>("progressBar");
            _shimer = _gameProgress.FindById<ControlNode>("shimer");
            _lightning = _gameProgress.FindById<ControlNode>("lightning");
            _btnGoToBoard = _gameProgress.FindById<ButtonNode>("btnGoToBoard");
            _timer = _gameProgress.FindById<ControlNode>("timer");
            _btn_info = _gameProgress.FindById<ButtonNode>("btn_info");
            _logoContainer =
                _btnGoToBuyMore.FindById<ColorCorrectionNode>("logoContainer");
            _wheelQuantity =
                _wheelsQuantity.FindById<BitmapTextNode>("wheelQuantity");
            _progressTooltipMessage =
                _infoTooltip.FindById<SpriteNode>("progressTooltipMessage");
            _txtBet =
                _tooltip_bet.FindById<ContainerNode>("txtBet");
            _item_1 =
                _itemCollect.FindById<TextureRendererNode>("item_1");
            _item_big =
                _progressUpdatedAnimation.FindById<ColorCorrectionNode>("item_big");
            _progressBarshimer =
                _progressBar.FindById<ControlNode>("shimer");
            _lightningActive =
                _progressBar.FindById<ControlNode>("lightningActive");
            _tapToPlayContainer =
                _btnGoToBoard.FindById<ControlNode>("tapToPlayContainer");
            _txtHours =
                _timer.FindById<BitmapTextNode>("TxtHours");
            _txtMinutes =
                _timer.FindById<BitmapTextNode>("TxtMinutes");
            _txtSeconds =
                _timer.FindById<BitmapTextNode>("TxtSeconds");
            _txtDays =
                _timer.FindById<BitmapTextNode>("TxtDays");
            _buttonStates =
                _logoContainer.FindById<ControlNode>("buttonStates");
            _txt =
                _txtBet.FindById<BitmapTextNode>("txt");
            // Searched inside item_big, so it gets a different node from the top-level
            // "RenderTargetIcon" found above.
            _item_bigRenderTargetIcon =
                _item_big.FindById<TextureRendererNode>("RenderTargetIcon");

            base.InitializeComponents();
        }

        /// <summary>
        /// These fields are assigned only in InitializeComponents and are null before it runs.
        /// </summary>
        [SuppressMessage("ReSharper", "InconsistentNaming")] protected ControlNode
            _gameProgress;
        [SuppressMessage("ReSharper", "InconsistentNaming")] protected ButtonNode
            _btnGoToBuyMore;
        [SuppressMessage("ReSharper", "InconsistentNaming")] protected ControlNode
            _wheelsQuantity;
        [SuppressMessage("ReSharper", "InconsistentNaming")] protected ControlNode
            _infoTooltip;
        [SuppressMessage("ReSharper", "InconsistentNaming")] protected ControlNode
            _tooltip_bet;
        [SuppressMessage("ReSharper", "InconsistentNaming")] protected ControlNode
            _tooltip_collectWeels;
        [SuppressMessage("ReSharper", "InconsistentNaming")] protected RenderTargetNode
            _renderTargetIcon;
        [SuppressMessage("ReSharper", "InconsistentNaming")] protected ControlNode
            _itemCollect;
        [SuppressMessage("ReSharper", "InconsistentNaming")] protected ControlNode
            _progressUpdatedAnimation;
        [SuppressMessage("ReSharper", "InconsistentNaming")] protected ControlNode
            _progressSound;
        [SuppressMessage("ReSharper", "InconsistentNaming")] protected ProgressBarNode
            _progressBar;
        [SuppressMessage("ReSharper", "InconsistentNaming")] protected ControlNode
            _shimer;
        [SuppressMessage("ReSharper", "InconsistentNaming")] protected ControlNode
            _lightning;
        [SuppressMessage("ReSharper", "InconsistentNaming")] protected ButtonNode
            _btnGoToBoard;
        [SuppressMessage("ReSharper", "InconsistentNaming")] protected ControlNode
            _timer;
        [SuppressMessage("ReSharper", "InconsistentNaming")] protected ButtonNode
            _btn_info;
        [SuppressMessage("ReSharper", "InconsistentNaming")] protected ColorCorrectionNode
            _logoContainer;
        [SuppressMessage("ReSharper", "InconsistentNaming")] protected BitmapTextNode
            _wheelQuantity;
        [SuppressMessage("ReSharper", "InconsistentNaming")] protected SpriteNode
            _progressTooltipMessage;
        [SuppressMessage("ReSharper", "InconsistentNaming")] protected ContainerNode
            _txtBet;
        [SuppressMessage("ReSharper", "InconsistentNaming")] protected TextureRendererNode
            _item_1;
        [SuppressMessage("ReSharper", "InconsistentNaming")] protected ColorCorrectionNode
            _item_big;
        [SuppressMessage("ReSharper", "InconsistentNaming")] protected ControlNode
            _progressBarshimer;
        [SuppressMessage("ReSharper", "InconsistentNaming")] protected ControlNode
            _lightningActive;
        [SuppressMessage("ReSharper", "InconsistentNaming")] protected ControlNode
            _tapToPlayContainer;
        [SuppressMessage("ReSharper", "InconsistentNaming")] protected BitmapTextNode
            _txtHours;
        [SuppressMessage("ReSharper", "InconsistentNaming")] protected BitmapTextNode
            _txtMinutes;
        [SuppressMessage("ReSharper", "InconsistentNaming")] protected BitmapTextNode
            _txtSeconds;
        [SuppressMessage("ReSharper", "InconsistentNaming")] protected BitmapTextNode
            _txtDays;
        [SuppressMessage("ReSharper", "InconsistentNaming")] protected ControlNode
            _buttonStates;
        [SuppressMessage("ReSharper", "InconsistentNaming")] protected BitmapTextNode
            _txt;
        [SuppressMessage("ReSharper", "InconsistentNaming")] protected TextureRendererNode
            _item_bigRenderTargetIcon;
    }
}
