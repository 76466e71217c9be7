/*
 * Drives a treasure-hunt progress panel in a landscape scene by sending named events to the state
 * machines of child scene nodes, and raises events when its buttons are clicked. Progress is
 * stored first through SetProgress and then applied, either at once or by animating the bar from
 * its current value. The contribution path is a chain of scene animation events (flyItems, then
 * starsFilledProgressBar, then starsAnimEnd) that ends by completing a shared TaskCompletionSource
 * the caller awaits. Tooltips hide after a one-shot timer or on the next touch anywhere. Disposing
 * cancels the token used by the event-driven steps.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Input;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using XLog;

namespace ZALVETIA.Common.UI.UserInterface.Contests.Panels
{
    [SceneResource("TreasureHunt/ProgressionPanel/progressionPanel@.object", SceneAspect.Landscape)]
    public class TreasureHuntProgressPanelUiControl : UiControl, ILeftSideGamePanelUiControl
    {
        /// <summary>
        /// Event names sent to child state machines; each value must match an event defined in the
        /// scene resource, so renaming one silently stops that transition.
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

            public const string Hours = "hours";
            public const string Days = "days";

            public const string GoPlay = "goPlay";
            public const string Buy = "buy";

            public const string Default = "default";
            public const string Increase = "increase";
            public const string Show = "show";

            public const string Off = "off";
            public const string On = "on";
        }

        private static readonly Logger Log = LogManager.Default.GetLogger("TreasureHuntProgressPanelUiControl");

        /// <summary>
        /// Bar animation length in milliseconds, passed to the progress bar action.
        /// </summary>
        private const int ProgressAnimationDuration = 500;
        /// <summary>
        /// Delay in milliseconds before an open tooltip hides by itself; the timer runs once per
        /// ShowInfoTooltip call.
        /// </summary>
        private const int InfoTooltipShowDelayMs = 6000;

        private readonly GameTimer _infoTooltipTimer;
        /// <summary>
        /// Cancelled only in Dispose; it is the token for item collection and for bar animation
        /// started from scene events, which have no caller token of their own.
        /// </summary>
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();
        /// <summary>
        /// Target progress set by SetProgress; the bar catches up to it only when one of the apply
        /// or animate methods runs.
        /// </summary>
        private float _currentProgress;
        private bool _isDisabledMode;
        /// <summary>
        /// Minimum bet shown in the bet tooltip while the panel is disabled.
        /// </summary>
        private long _minBetValue;

        public event Action BtnGoToBoardClicked;
        public event Action BtnShowOfferClicked;
        public event Action BtnTutorialClicked;

        public bool IsProgressAnimation { get; private set; }
        public bool IsResetBarAnimation { get; private set; }
        /// <summary>
        /// Reads the bar's configured maximum, so callers can scale progress to the bar's range.
        /// </summary>
        public float ProgressBarMaxValue => _progressBar.Numeric.Max;

        #region Animators

        protected ControlNode _gameProgress;
        protected ButtonNode _btnGoToBuyMore;
        protected ControlNode _wheelsQuantity;
        protected ControlNode _infoTooltip;
        protected ControlNode _tooltip_bet;
        protected ControlNode _tooltip_collectWeels;
        protected RenderTargetNode _renderTargetIcon;
        protected ControlNode _itemCollect;
        protected ControlNode _progressUpdatedAnimation;
        protected ControlNode _progressSound;
        protected ProgressBarNode _progressBar;
        protected ControlNode _shimer;
        protected ControlNode _lightning;
        protected ButtonNode _btnGoToBoard;
        protected ControlNode _timer;
        protected ButtonNode _btn_info;
        protected ColorCorrectionNode _logoContainer;
        protected BitmapTextNode _wheelQuantity;
        protected SpriteNode _progressTooltipMessage;
        protected ContainerNode _txtBet;
        protected TextureRendererNode _item_1;
        protected ColorCorrectionNode _item_big;
        protected ControlNode _progressBarshimer;
        protected ControlNode _lightningActive;
        protected BitmapTextNode _txtHours;
        protected BitmapTextNode _txtMinutes;
        protected BitmapTextNode _txtSeconds;
        protected BitmapTextNode _txtDays;
        protected ControlNode _buttonStates;
        protected BitmapTextNode _txt;
        protected TextureRendererNode _item_bigRenderTargetIcon;

        #endregion

        #region Public Methods

        public TreasureHuntProgressPanelUiControl(ContainerNode rootNode) : base(rootNode)
        {
            // One-shot timer; its Elapsed handler is attached per ShowInfoTooltip call and
            // detached in StopTooltipTimer.
            _infoTooltipTimer = new GameTimer(InfoTooltipShowDelayMs, GameTimer.TimerMode.Once);
        }

        /// <summary>
        /// Width of the panel's bounding rectangle, exposed for layout by the side panel host.
        /// </summary>
        public float Offset => BoundingRect.Width;

        public bool IsDisabledMode => _isDisabledMode;

        /// <summary>
        /// Wires buttons and the animation chain after the base initialization has resolved the
        /// child nodes.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            _btnGoToBoard.Clicked += GoToBoardEventInvoke;
            _btnGoToBuyMore.Clicked += () => BtnShowOfferClicked?.Invoke();

            // When the contribution animation emits flyItems, the item-collect animation starts.
            _progressUpdatedAnimation.EventFilters.Add(
                new EventFilterByEventName("flyItems", async () => { await ProgressItemCollectAsync(); }));
            // The bar fill runs mid-animation, when the collect animation reaches
            // starsFilledProgressBar, using the panel's own token.
            _itemCollect.EventFilters.Add(new EventFilterByEventName("starsFilledProgressBar",
                async () => { await AnimateProgressBarAsync(_cts.Token); }));
            // The end of the collect animation completes the pending contribution task, releasing
            // UpdateProgressWithContributionAsync.
            _itemCollect.EventFilters.Add(new EventFilterByEventName("starsAnimEnd", () =>
            {
                IsProgressAnimation = false;
                _updateWithContributionFullAnimationCts.TrySetResult();
            }));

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
        /// Only clears the two flags; running scene animations and pending tasks are not touched.
        /// </summary>
        public void StopAnimations()
        {
            IsProgressAnimation = false;
            IsResetBarAnimation = false;
        }

        private Task ProgressItemCollectAsync()
        {
            // Raises draw order to the maximum so the flying items render above the rest of the
            // panel.
            _itemCollect.DrawOrder = int.MaxValue;
            return _itemCollect.PostStateMachineEventAsync("on", _cts.Token);
        }

        private void GoToBoardEventInvoke()
        {
            BtnGoToBoardClicked?.Invoke();
        }

        /// <summary>
        /// Ends the tooltip cycle: detaches the touch and timer handlers, then hides whichever
        /// tooltips are currently in the show state, leaving hidden ones alone.
        /// </summary>
        private void OnInfoTooltipTimerElapsed()
        {
            StopTooltipTimer();
            if (_infoTooltip.IsInState("show"))
            {
                InfoTooltip_Hide();
            }
            if (_tooltip_bet.IsInState("show"))
            {
                TooltipBet_Hide();
            }
            if (_tooltip_collectWeels.IsInState("show"))
            {
                TooltipCollectWeels_Hide();
            }
        }

        public void SetProgress(double progress)
        {
            _currentProgress = (float) progress;
        }

        /// <summary>
        /// A negative span is ignored and leaves the previous text. Under one day with time left,
        /// hours, minutes and seconds are shown as two digits, e.g. 5h 3m 7s gives 05, 03, 07.
        /// Otherwise whole days are rounded up: 2.3 days gives "3 DAYS", exactly 1 day gives "1
        /// DAY". A zero span also takes the days branch, since TotalHours is not above 0, and shows
        /// "0 DAY".
        /// </summary>
        public void UpdateTimer(TimeSpan timeSpan)
        {
            if (timeSpan.TotalDays < 0)
            {
                return;
            }

            if (timeSpan.Days == 0 && timeSpan.TotalHours > 0)
            {
                Timer_Hours();
                _txtHours.TextRenderer.Text = string.Format("{0:00}", timeSpan.Hours);
                _txtMinutes.TextRenderer.Text = string.Format("{0:00}", timeSpan.Minutes);
                _txtSeconds.TextRenderer.Text = string.Format("{0:00}", timeSpan.Seconds);
            }
            else
            {
                Timer_Days();
                var days = timeSpan.TotalDays;
                // The plural test uses the unrounded value, so 1.5 days reads "2 DAYS" and 1.0
                // reads "1 DAY".
                _txtDays.TextRenderer.Text = Math.Ceiling(days).ToString(CultureInfo.InvariantCulture) +
                                             (days > 1 ? " DAYS" : " DAY");
            }
        }

        public void HideExtraWheelsCount()
        {
            _wheelQuantity.TextLineRenderer.Text = string.Empty;
        }

        /// <summary>
        /// Sets the target and snaps the bar to it in one call.
        /// </summary>
        public void UpdateProgressWithoutAnimation(double progress)
        {
            SetProgress(progress);
            SetInitialProgressBarState();
        }

        /// <summary>
        /// Awaits the whole scene chain: the contribution animation, the item flight and the bar
        /// fill, until starsAnimEnd completes the shared task.
        /// </summary>
        public async Task UpdateProgressWithContributionAsync(double progress, CancellationToken cancellationToken)
        {
            SetProgress(progress);
            await AnimateProgressBarWithContributionAsync(cancellationToken);

            // Logs only when the bar's value is still below the target after the await.
            if (_currentProgress > _progressBar.Numeric.Value)
                Log.Info(
                    $"{nameof(UpdateProgressWithContributionAsync)} : Progress updated to currentValue = {progress}");
        }

        /// <summary>
        /// Animates the bar straight from its current value to the new target, with no item flight.
        /// </summary>
        public async Task UpdateProgressBarAsync(double progress, CancellationToken cancellationToken)
        {
            SetProgress(progress);
            await AnimateProgressBarAsync(cancellationToken);

            if (_currentProgress > _progressBar.Numeric.Value)
                Log.Info($"{nameof(UpdateProgressBarAsync)} : Progress updated to currentValue = {progress}");
        }

        /// <summary>
        /// Shows the full-bar state while the lightning start event is awaited, then returns the
        /// bar to its active state.
        /// </summary>
        public async Task AnimateBarCompleted(CancellationToken cancellationToken)
        {
            GameProgress_FullBar();
            await _lightning.PostStateMachineEventAsync("start", cancellationToken);
            GameProgress_Active();
        }

        /// <summary>
        /// Completed by the starsAnimEnd scene event; it is replaced before each contribution
        /// animation.
        /// </summary>
        private TaskCompletionSource _updateWithContributionFullAnimationCts = new TaskCompletionSource();

        private async Task AnimateProgressBarWithContributionAsync(CancellationToken cancellationToken)
        {
            // Cancels any earlier pending task first, so a previous awaiter ends cancelled instead
            // of waiting forever, before a fresh task is created for this run.
            _updateWithContributionFullAnimationCts.TrySetCanceled();
            _updateWithContributionFullAnimationCts = new TaskCompletionSource();

            // Starting this animation leads, through the filters set in OnInitialize, to the event
            // that completes the task awaited next.
            await _progressUpdatedAnimation.PostStateMachineEventAsync("on", cancellationToken);

            await _updateWithContributionFullAnimationCts.Task;
        }

        private async Task AnimateProgressBarAsync(CancellationToken token)
        {
            // Builds an action that moves the bar from its current value to the target over 500
            // ms; e.g. from 0.2 to 0.6 the bar fills that gap in half a second.
            var action = _progressBar.GetAnimateProgressBarValueAction(_progressBar.Numeric.Value, _currentProgress,
                ProgressAnimationDuration);
            await _progressBar.StartActionAsync(action, token);

            // The shimmer starts only after the fill has been awaited.
            ProgressBarshimer_Start();
        }

        public void DisableFullProgressbarState()
        {
            GameProgress_Active();
        }

        /// <summary>
        /// Hides any open tooltip and detaches old handlers first, so repeated calls do not stack
        /// subscriptions. Choice order: the collect tooltip when isAccumulateSpins is set, else the
        /// bet tooltip with the minimum bet in disabled mode, else the general info tooltip. Each
        /// call restarts the 6000 ms timer and listens for a touch anywhere to close early.
        /// </summary>
        public void ShowInfoTooltip(bool isAccumulateSpins = false)
        {
            OnInfoTooltipTimerElapsed();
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

            _infoTooltipTimer.Elapsed += OnInfoTooltipTimerElapsed;
            _infoTooltipTimer.Start();
            Game.Platform.TouchPanel.Down += OnTouchAnywhere;
        }

        /// <summary>
        /// Any touch closes the tooltips through the same path as the timer.
        /// </summary>
        private void OnTouchAnywhere(Touch arg1)
        {
            OnInfoTooltipTimerElapsed();
        }

        /// <summary>
        /// Removing handlers that are not attached is harmless, so this can run when no tooltip is
        /// open.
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
        /// Re-enables the panel and shows the info tooltip, since the disabled flag is cleared
        /// first.
        /// </summary>
        public void SetEnabledPanelMode()
        {
            _isDisabledMode = false;
            GameProgress_Active();
            BtnGoToBoard_Up();
            ShowInfoTooltip();
        }

        /// <summary>
        /// Stores the bet for the bet tooltip, but shows no tooltip; a later ShowInfoTooltip call
        /// picks the bet tooltip while this mode holds.
        /// </summary>
        public void SetDisabledPanelMode(long betValue)
        {
            _minBetValue = betValue;
            _isDisabledMode = true;
            GameProgress_Disabled();
            BtnGoToBoard_Dis();
        }

        /// <summary>
        /// Any count above zero shows the go-play button; zero or a negative count shows the buy
        /// button.
        /// </summary>
        public void SetExtraWheelsCount(int count)
        {
            _wheelQuantity.TextLineRenderer.Text = count.ToString();
            if (count > 0)
            {
                ButtonStates_GoPlay();
            }
            else
            {
                ButtonStates_Buy();
            }
        }

        /// <summary>
        /// Updates text and button state immediately, then awaits the increase animation on the
        /// wheel counter.
        /// </summary>
        public Task SetExtraWheelsCountAnimated(int count, CancellationToken token)
        {
            SetExtraWheelsCount(count);
            return _wheelsQuantity.PostStateMachineEventAsync("increase", token);
        }

        /// <summary>
        /// Cancelling the shared token on dispose ends any item-collect or bar animation started
        /// from scene events.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _cts.Cancel();
                _cts.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region FSM Helper Paths

        /// <summary>
        /// Each helper in this region sends one constant from States to a single node's state
        /// machine and returns at once, without waiting for the transition.
        /// </summary>
        public void GameProgress_Active()
        {
            _gameProgress.StateMachine.SendEvent(States.Active);
        }

        public void GameProgress_FullBar()
        {
            _gameProgress.StateMachine.SendEvent(States.FullBar);
        }

        public void GameProgress_Disabled()
        {
            _gameProgress.StateMachine.SendEvent(States.Disabled);
        }

        public void ProgressBarshimer_Hide()
        {
            _progressBarshimer.StateMachine.SendEvent(States.Hide);
        }

        public void ProgressBarshimer_Start()
        {
            _progressBarshimer.StateMachine.SendEvent(States.Start);
        }

        public void LightningActive_Hide()
        {
            _lightningActive.StateMachine.SendEvent(States.Hide);
        }

        public void LightningActive_Start()
        {
            _lightningActive.StateMachine.SendEvent(States.Start);
        }

        public void Shimer_Hide()
        {
            _shimer.StateMachine.SendEvent(States.Hide);
        }

        public void Shimer_Start()
        {
            _shimer.StateMachine.SendEvent(States.Start);
        }

        public void Lightning_Hide()
        {
            _lightning.StateMachine.SendEvent(States.Hide);
        }

        public void Lightning_Start()
        {
            _lightning.StateMachine.SendEvent(States.Start);
        }

        public void BtnGoToBoard_Up()
        {
            _btnGoToBoard.StateMachine.SendEvent(States.Up);
        }

        public void BtnGoToBoard_Dis()
        {
            _btnGoToBoard.StateMachine.SendEvent(States.Dis);
        }

        public void Timer_Hours()
        {
            _timer.StateMachine.SendEvent(States.Hours);
        }

        public void Timer_Days()
        {
            _timer.StateMachine.SendEvent(States.Days);
        }

        public void BtnInfo_Up()
        {
            _btn_info.StateMachine.SendEvent(States.Up);
        }

        public void BtnGoToBuyMore_Up()
        {
            _btnGoToBuyMore.StateMachine.SendEvent(States.Up);
        }

        public void ButtonStates_GoPlay()
        {
            _buttonStates.StateMachine.SendEvent(States.GoPlay);
        }

        public void ButtonStates_Buy()
        {
            _buttonStates.StateMachine.SendEvent(States.Buy);
        }

        public void WheelsQuantity_Default()
        {
            _wheelsQuantity.StateMachine.SendEvent(States.Default);
        }

        public void WheelsQuantity_Increase()
        {
            _wheelsQuantity.StateMachine.SendEvent(States.Increase);
        }

        public void InfoTooltip_Hide()
        {
            _infoTooltip.StateMachine.SendEvent(States.Hide);
        }

        public void InfoTooltip_Show()
        {
            _infoTooltip.StateMachine.SendEvent(States.Show);
        }

        public void TooltipBet_Hide()
        {
            _tooltip_bet.StateMachine.SendEvent(States.Hide);
        }

        public void TooltipBet_Show()
        {
            _tooltip_bet.StateMachine.SendEvent(States.Show);
        }

        public void TooltipCollectWeels_Hide()
        {
            _tooltip_collectWeels.StateMachine.SendEvent(States.Hide);
        }

        public void TooltipCollectWeels_Show()
        {
            _tooltip_collectWeels.StateMachine.SendEvent(States.Show);
        }

        public void ItemCollect_Off()
        {
            _itemCollect.StateMachine.SendEvent(States.Off);
        }

        public void ItemCollect_On()
        {
            _itemCollect.StateMachine.SendEvent(States.On);
        }

        public void ProgressUpdatedAnimation_Off()
        {
            _progressUpdatedAnimation.StateMachine.SendEvent(States.Off);
        }

        public void ProgressUpdatedAnimation_On()
        {
            _progressUpdatedAnimation.StateMachine.SendEvent(States.On);
        }

        public void ProgressSound_Default()
        {
            _progressSound.StateMachine.SendEvent(States.Default);
        }

        public void ProgressSound_On()
        {
            _progressSound.StateMachine.SendEvent(States.On);
        }

        #endregion

        /// <summary>
        /// Nodes are resolved in order because later lookups search inside nodes found earlier,
        /// e.g. the bar inside gameProgress and its shimer inside the bar; moving a line above its
        /// parent's lookup would search a null node.
        /// </summary>
        protected override void InitializeComponents()
        {
            this._gameProgress = _sceneObject.FindById<ControlNode>("gameProgress");
            this._btnGoToBuyMore = _sceneObject.FindById<ButtonNode>("btnGoToBuyMore");
            this._wheelsQuantity = _sceneObject.FindById<ControlNode>("wheelsQuantity");
            this._infoTooltip = _sceneObject.FindById<ControlNode>("infoTooltip");
            this._tooltip_bet = _sceneObject.FindById<ControlNode>("tooltip_bet");
            this._tooltip_collectWeels = _sceneObject.FindById<ControlNode>("tooltip_collectWeels");
            this._renderTargetIcon = _sceneObject.FindById<RenderTargetNode>("RenderTargetIcon");
            this._itemCollect = _sceneObject.FindById<ControlNode>("itemCollect");
            this._progressUpdatedAnimation = _sceneObject.FindById<ControlNode>("progressUpdatedAnimation");
            this._progressSound = _sceneObject.FindById<ControlNode>("progressSound");
            this._progressBar = this._gameProgress.FindById<ProgressBarNode>("progressBar");
            // This shimer is a direct child of gameProgress; the bar's own shimer is resolved
            // separately below under the same id.
            this._shimer = this._gameProgress.FindById<ControlNode>("shimer");
            this._lightning = this._gameProgress.FindById<ControlNode>("lightning");
            this._btnGoToBoard = this._gameProgress.FindById<ButtonNode>("btnGoToBoard");
            this._timer = this._gameProgress.FindById<ControlNode>("timer");
            this._btn_info = this._gameProgress.FindById<ButtonNode>("btn_info");
            this._logoContainer = this._btnGoToBuyMore.FindById<ColorCorrectionNode>("logoContainer");
            this._wheelQuantity = this._wheelsQuantity.FindById<BitmapTextNode>("wheelQuantity");
            this._progressTooltipMessage = this._infoTooltip.FindById<SpriteNode>("progressTooltipMessage");
            this._txtBet = this._tooltip_bet.FindById<ContainerNode>("txtBet");
            this._item_1 = this._itemCollect.FindById<TextureRendererNode>("item_1");
            this._item_big = this._progressUpdatedAnimation.FindById<ColorCorrectionNode>("item_big");
            this._progressBarshimer = this._progressBar.FindById<ControlNode>("shimer");
            this._lightningActive = this._progressBar.FindById<ControlNode>("lightningActive");
            this._txtHours = this._timer.FindById<BitmapTextNode>("TxtHours");
            this._txtMinutes = this._timer.FindById<BitmapTextNode>("TxtMinutes");
            this._txtSeconds = this._timer.FindById<BitmapTextNode>("TxtSeconds");
            this._txtDays = this._timer.FindById<BitmapTextNode>("TxtDays");
            this._buttonStates = this._logoContainer.FindById<ControlNode>("buttonStates");
            this._txt = this._txtBet.FindById<BitmapTextNode>("txt");
            // The RenderTargetIcon id also appears at scene level; searching inside item_big picks
            // this nested node.
            this._item_bigRenderTargetIcon = this._item_big.FindById<TextureRendererNode>("RenderTargetIcon");
            // Base initialization runs after all fields are set, and OnInitialize then wires
            // handlers on them.
            base.InitializeComponents();
        }
    }
}
