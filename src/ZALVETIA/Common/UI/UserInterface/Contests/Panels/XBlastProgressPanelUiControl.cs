/*
 * Drives a scene-backed side panel for board-game progress: a progress bar, an extra-picks
 * counter, a countdown timer, three tooltips and several buttons. Every visual change is made by
 * sending a named event to the state machine of a child node found by id in InitializeComponents,
 * and OnInitialize then subscribes to those nodes. UpdatePanel sets the bar at once and picks a
 * tooltip. UpdateProgressAsync animates the bar and can first wait for an item-collect animation
 * whose "lightningReady" event completes a shared TaskCompletionSource. The tooltips share one
 * timer and one touch subscription, and Dispose cancels a token source that ends any pending
 * collect wait.
 */
using ZALVETIA.Common.UI.UserInterface.XBlast;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Input;
using Monosyne.Renderers;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.API.Model.BoardGameTrigger;
using Slots.Common.Helpers;
using Slots.Common.Models;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.Contests.Panels
{
    [SceneResource(
        "XBlast/XBlastProgressionPanel2/progressionPanel@.object",
        SceneAspect.ScreenAndPopup)]
    public class XBlastProgressPanelUiControl : UiControl, ILeftSideGamePanelUiControl
    {
        /// <summary>
        /// Length of every bar animation in milliseconds, however far the bar moves: 0.1 to 0.9
        /// takes the same 1000 ms as 0.5 to 0.6.
        /// </summary>
        private const int ProgressAnimationDuration = 1000;
        /// <summary>
        /// A shown tooltip is hidden when this timer elapses, or earlier by any touch on the
        /// screen.
        /// </summary>
        private const int TooltipShowDelayMs = 6000;

        /// <summary>
        /// One timer is reused for every tooltip. SetTooltipTimer adds the Elapsed handler and
        /// StopTooltipTimer removes it, so each show path stops the timer first to avoid a second
        /// subscription.
        /// </summary>
        private readonly GameTimer _tooltipTimer;

        /// <summary>
        /// Replaced by ItemCollectAsync before each collect animation and completed by the
        /// "lightningReady" filter. The replacement means an earlier awaiting task is not completed
        /// by later events.
        /// </summary>
        private TaskCompletionSource<bool> _taskSource;
        /// <summary>
        /// Selects the bet tooltip instead of the normal one in ShowTooltip, and the disabled
        /// game-progress state in SetProgress.
        /// </summary>
        private bool _isDisabledMode;
        /// <summary>
        /// Minimum bet shown in the bet tooltip. It is set only by SetDisabledPanelMode.
        /// </summary>
        private long _minBetValue;

        #region Scene Objnects

        protected ControlNode _gameProgress;
        protected ButtonNode _btnExtraPick;
        protected ButtonNode _btnGoPlay;
        protected ButtonNode _btnGoToBoard;
        protected ControlNode _tooltip;
        protected ControlNode _tooltip_bet;
        protected ControlNode _tooltip_continue;
        protected ControlNode _counter;
        protected ControlNode _griphix_placeholder;
        protected RenderTargetNode _renderTargetIcon;
        protected ControlNode _itemCollect;
        protected ControlNode _progressUpdatedAnimation;
        protected ControlNode _progressSound;
        protected ProgressBarNode _progressBar;
        protected ControlNode _shimer;
        protected ControlNode _itemProgression;
        protected ControlNode _tap;
        protected ControlNode _raise;
        protected ControlNode _timer;
        protected ButtonNode _btn_info;
        protected ColorCorrectionNode _logoContainer;
        protected ContainerNode _progressTooltipMessage;
        protected ContainerNode _txtBet;
        protected BitmapTextNode _pickNumber;
        protected LinearLayoutGroupNode _itemsHolder;
        protected TextureRendererNode _item_big;
        protected ControlNode _progressBarShimer;
        protected ControlNode _lightning;
        protected ControlNode _progressBarItemProgression;
        protected ButtonNode _tapToPlay;
        protected BitmapTextNode _txtDays;
        protected BitmapTextNode _txtHours;
        protected BitmapTextNode _txtMinutes;
        protected BitmapTextNode _txtSeconds;
        protected BitmapTextNode _txt;

        #endregion

        /// <summary>
        /// Event names that the methods in the state-control region send to the child nodes' state
        /// machines.
        /// </summary>
        public static class States
        {
            public const string Active = "active";
            public const string FullBar = "fullBar";
            public const string Disabled = "disabled";
            public const string Hide = "hide";
            public const string Start = "start";
            public const string Static = "static";
            public const string Animation = "animation";
            public const string Show = "show";
            public const string Up = "up";
            public const string Dis = "dis";
            public const string Days = "Days";
            public const string Hours = "Hours";
            public const string Default = "default";
            public const string Unvisible = "unvisible";
            public const string Off = "off";
            public const string On = "on";
        }

        /// <summary>
        /// Raised by three buttons: btnGoToBoard, btnGoPlay and tapToPlay. While
        /// UpdateProgressAsync runs, btnGoToBoard is unsubscribed, so only the other two still
        /// raise it.
        /// </summary>
        public event Action BtnGoToBoardClicked;

        public event Action BtnShowOfferClicked;

        public event Action BtnTutorialClicked;

        public UiControl UiControl => this;

        public float Offset => BoundingRect.Width;

        public bool IsDisabledMode => _isDisabledMode;

        public LinearLayoutGroupNode ItemsHolder => _itemsHolder;

        /// <summary>
        /// Progress values passed to this panel are in the bar's own units, the same as
        /// Numeric.Value; a claimed status fills the bar to this value.
        /// </summary>
        public float ProgressBarMaxValue => _progressBar.Numeric.Max;

        /// <summary>
        /// Cancelled in Dispose. It is linked with the caller's token for the collect wait and
        /// passed to the item-progression animation, so both stop when the panel is disposed.
        /// </summary>
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();

        public XBlastProgressPanelUiControl(ContainerNode rootNode) : base(rootNode)
        {
            // Created once here. No handler is attached until SetTooltipTimer runs.
            _tooltipTimer = new GameTimer(TooltipShowDelayMs, GameTimer.TimerMode.Interval);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // These fields are set in InitializeComponents, so they must be found before this
            // subscription runs.
            _btnGoToBoard.Clicked += GoToBoardEventInvoke;
            _btnGoPlay.Clicked += GoToBoardEventInvoke;
            _tapToPlay.Clicked += GoToBoardEventInvoke;
            _btnExtraPick.Clicked += ShowOfferEventInvoke;
            _btn_info.Clicked += TutorialClickedEventInvoke;
            SubscribeOnAnimEvent();
        }

        private void SubscribeOnAnimEvent()
        {
            // Clearing first leaves exactly one "lightningReady" filter on the node, even if this
            // is called again.
            _itemCollect.EventFilters.Clear();
            // Starts shimmer and lightning, then waits for the item-progression animation, and
            // only then completes the pending collect wait. The bar therefore moves after the
            // progression animation ends. TrySetResult does nothing if no wait is pending or it is
            // already completed.
            _itemCollect.EventFilters.Add(new EventFilterByEventName("lightningReady", async () =>
            {
                Shimer_Start();
                Lightning_Start();
                await _itemProgression.PostStateMachineEventAsync("animation", _cts.Token);
                _taskSource?.TrySetResult(true);
            }));
        }

        private void GoToBoardEventInvoke()
        {
            BtnGoToBoardClicked?.Invoke();
        }

        private void ShowOfferEventInvoke()
        {
            BtnShowOfferClicked?.Invoke();
        }

        private void TutorialClickedEventInvoke()
        {
            BtnTutorialClicked?.Invoke();
        }

        /// <summary>
        /// Always hides every tooltip and stops the timer first. Any positive progress leaves all
        /// tooltips hidden. At zero or below, disabled mode shows the bet tooltip with the minimum
        /// bet and enabled mode shows the normal tooltip; the timer then starts for auto-hiding.
        /// </summary>
        public void ShowTooltip(double currentProgress = 0)
        {
            OnTooltipTimerElapsed();
            if (currentProgress > 0)
                return;

            if (_isDisabledMode)
            {
                TooltipBet_Show();
                _txt.TextRenderer.Text = _minBetValue.ToCommaSeparatedString();
            }
            else
                Tooltip_Show();

            SetTooltipTimer();
        }

        /// <summary>
        /// Adds two subscriptions that StopTooltipTimer removes, which is why every caller runs
        /// OnTooltipTimerElapsed before this.
        /// </summary>
        private void SetTooltipTimer()
        {
            _tooltipTimer.Elapsed += OnTooltipTimerElapsed;
            _tooltipTimer.Start();
            Game.Platform.TouchPanel.Down += OnTouchAnywhere;
        }

        /// <summary>
        /// Shown regardless of mode or progress; SetProgress uses it for the claimed status.
        /// </summary>
        public void ShowContinueTooltip()
        {
            OnTooltipTimerElapsed();
            TooltipContinue_Show();
            SetTooltipTimer();
        }

        /// <summary>
        /// Re-checks the tooltip against the bar's current value, so an empty bar replaces the bet
        /// tooltip with the normal one.
        /// </summary>
        public void SetEnabledPanelMode()
        {
            _isDisabledMode = false;
            GameProgress_Active();
            BtnGoToBoard_Up();
            ShowTooltip(_progressBar.Numeric.Value);
        }

        /// <summary>
        /// Shows no tooltip itself. The bet tooltip appears at the next ShowTooltip call with
        /// progress of zero or below.
        /// </summary>
        public void SetDisabledPanelMode(long betValue)
        {
            _minBetValue = betValue;
            _isDisabledMode = true;
            GameProgress_Disabled();
            BtnGoToBoard_Dis();
        }

        /// <summary>
        /// Any touch dismisses the tooltips early, the same way the timer does.
        /// </summary>
        private void OnTouchAnywhere(Touch arg1)
        {
            OnTooltipTimerElapsed();
        }

        /// <summary>
        /// Hides all three tooltips whichever one is visible. It also runs at the start of each
        /// show method, so only one tooltip is ever up.
        /// </summary>
        private void OnTooltipTimerElapsed()
        {
            StopTooltipTimer();
            Tooltip_Hide();
            TooltipBet_Hide();
            TooltipContinue_Hide();
        }

        private void StopTooltipTimer()
        {
            // The touch handler is removed before the null check, so it is unsubscribed even when
            // no timer exists.
            Game.Platform.TouchPanel.Down -= OnTouchAnywhere;
            if (_tooltipTimer == null)
                return;
            
            _tooltipTimer.Stop();
            _tooltipTimer.Elapsed -= OnTooltipTimerElapsed;
        }

        /// <summary>
        /// Sets the bar instantly, with no animation. The mode state is sent first and then
        /// overridden by FullBar for a claimed status. Example: status not claimed with progress
        /// 0.4 sets the bar to 0.4, hides tap, and ShowTooltip(0.4) leaves every tooltip hidden;
        /// progress 0 shows the normal or bet tooltip instead.
        /// </summary>
        private void SetProgress(double currentProgress, BoardGameProgressStatus status)
        {
            if (_isDisabledMode)
                GameProgress_Disabled();
            else
                GameProgress_Active();

            if (status == BoardGameProgressStatus.Claimed)
            {
                // Claimed fills the bar to its maximum whatever currentProgress says.
                _progressBar.Numeric.Value = ProgressBarMaxValue;
                GameProgress_FullBar();
                Tap_Show();
                ShowContinueTooltip();
            }
            else
            {
                _progressBar.Numeric.Value = (float) currentProgress;
                Tap_Hide();
                ShowTooltip(currentProgress);
            }
        }

        /// <summary>
        /// Each call adds another child; earlier icons are not removed.
        /// </summary>
        public void InitProgressIcon(WebImageNode renderTargetIcon)
        {
            _renderTargetIcon.AddChild(renderTargetIcon);
        }

        /// <summary>
        /// Each call adds another child to the tooltip message container.
        /// </summary>
        public void InitTooltip(WebImageNode tooltip)
        {
            _progressTooltipMessage.AddChild(tooltip);
        }

        /// <summary>
        /// The picks counter and buttons are updated before the bar and tooltip; the two steps are
        /// independent.
        /// </summary>
        public void UpdatePanel(int extraPicksAmount, double currentProgress, BoardGameProgressStatus status)
        {
            SetExtraPicksAmount(extraPicksAmount);
            SetProgress(currentProgress, status);
        }

        /// <summary>
        /// Values other than Continue and Buy leave both buttons as they are.
        /// </summary>
        public void ChangeBottomButtonsState(XBlastBottomButtonState state)
        {
            if (state == XBlastBottomButtonState.Continue)
            {
                _btnGoPlay.Hidden = false;
                _btnExtraPick.Hidden = true;
            }
            else if (state == XBlastBottomButtonState.Buy)
            {
                _btnGoPlay.Hidden = true;
                _btnExtraPick.Hidden = false;
            }
        }

        /// <summary>
        /// Example: 3 shows "3" and the go-play button; 0 or a negative count shows the extra-pick
        /// (buy) button.
        /// </summary>
        public void SetExtraPicksAmount(int extraPicksAmount)
        {
            _pickNumber.TextLineRenderer.Text = extraPicksAmount.ToString();
            ChangeBottomButtonsState(extraPicksAmount > 0 
                ? XBlastBottomButtonState.Continue 
                : XBlastBottomButtonState.Buy);
        }

        /// <summary>
        /// Each call adds another logo child to the go-to-board button's container.
        /// </summary>
        public void InitLogo(WebImageNode logo)
        {
            _logoContainer.AddChild(logo);
        }

        public void UpdateProgressStatus(BoardGameProgressStatus status)
        {
        }

        /// <summary>
        /// Negative spans are ignored. Under one whole day but above zero, the hours view shows
        /// two-digit fields, so 5h 3m 9s gives "05", "03", "09". Otherwise the days view rounds
        /// TotalDays up: 1.2 days gives "2 DAYS" and exactly 1 day gives "1 DAY".
        /// </summary>
        public void UpdateTimer(TimeSpan timeSpan)
        {
            if (timeSpan.TotalDays < 0)
            {
                return;
            }
            // A zero span fails TotalHours > 0 and falls to the days view, where Ceiling(0) with
            // days not above 1 gives "0 DAY".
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
                var days = timeSpan.TotalDays;
                _txtDays.TextRenderer.Text = Math.Ceiling(days).ToString(CultureInfo.InvariantCulture) + (days > 1 ? " DAYS" : " DAY");
            }
        }
        
        /// <summary>
        /// Returns at once if the token is already cancelled. Without reset, it animates only when
        /// progress is above the current value, with the collect animation first: bar 0.3 to
        /// progress 0.7 collects, then moves 0.3 to 0.7, while progress 0.2 leaves the bar
        /// unchanged. With reset, it collects and animates to 1, snaps to 0, then animates to
        /// progress without a second collect.
        /// </summary>
        public async Task UpdateProgressAsync(double progress, bool reset, CancellationToken token)
        {
            if (token.IsCancellationRequested)
                return;
            
            try
            {
                // Clicks on btnGoToBoard are ignored while animating. The finally block re-adds
                // the handler even after cancellation or any other exception.
                _btnGoToBoard.Clicked -= GoToBoardEventInvoke;
                if (reset)
                {
                    await IncreaseProgressAsync(1, true, token);
                    // The snap to 0 happens before the second animation, which then starts from 0.
                    _progressBar.Numeric.Value = 0;
                }

                // Only an increase is animated; a lower target never moves the bar back.
                if (progress - _progressBar.Numeric.Value > 0)
                    await IncreaseProgressAsync(progress, !reset, token);
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                _btnGoToBoard.Clicked += GoToBoardEventInvoke;
            }
        }

        /// <summary>
        /// Animates the bar from its current value to currentProgress over
        /// ProgressAnimationDuration ms. With showCollect, it first waits for the item-collect
        /// animation to signal completion. If the "lightningReady" event never fires, that wait
        /// ends only when the token is cancelled or the panel is disposed.
        /// </summary>
        private async Task IncreaseProgressAsync(double currentProgress, bool showCollect, CancellationToken token)
        {
            // Raised to the top draw order so the collect animation renders above sibling nodes.
            _itemCollect.DrawOrder = int.MaxValue;
            
            ProgressUpdatedAnimation_On();
            ProgressSound_On();

            if (showCollect)
            {
                // The wait ends when either the caller's token or the panel's own source is
                // cancelled. The linked source is disposed after the await.
                using (var linked = CancellationTokenSource.CreateLinkedTokenSource(token, _cts.Token))
                    await ItemCollectAsync().WithCancellation(linked.Token);
            }

            // The start value is read after the collect wait, so it is the bar's value at that
            // moment.
            var action = _progressBar.GetAnimateProgressBarValueAction(_progressBar.Numeric.Value,
                (float) currentProgress,
                ProgressAnimationDuration);
            await _progressBar
                .StartActionAsync(action, token)
                .WithCancellation(token);
        }

        private Task ItemCollectAsync()
        {
            // A new source is made per call. The node is sent Off then On so the collect animation
            // is restarted even if it was last left on.
            _taskSource = new TaskCompletionSource<bool>();
            ItemCollect_Off();
            ItemCollect_On();
            return _taskSource.Task;
        }

        /// <summary>
        /// Makes the info button visible; OnInitialize has already wired its click to
        /// BtnTutorialClicked.
        /// </summary>
        public void InitializeTutorialButton()
        {
            _btn_info.Hidden = false;
        }

        protected override void Dispose(bool disposing)
        {
            // Cancelled whatever the value of disposing, so any pending collect wait ends on
            // either dispose path.
            _cts.Cancel();
            if (disposing)
            {
                _btnGoToBoard.Clicked -= GoToBoardEventInvoke;
                _btnExtraPick.Clicked -= ShowOfferEventInvoke;
                _btn_info.Clicked -= TutorialClickedEventInvoke;
                // Also removes the touch-panel subscription that a visible tooltip would otherwise
                // keep.
                StopTooltipTimer();
            }

            base.Dispose(disposing);
        }

        #region Sandbox State Control Methods

        /// <summary>
        /// Each method in this region sends one event name to one node's state machine; what the
        /// event does is defined by that node's state machine.
        /// </summary>
        public void GameProgress_Active()
            => _gameProgress.StateMachine.SendEvent(States.Active);

        public void GameProgress_FullBar()
            => _gameProgress.StateMachine.SendEvent(States.FullBar);

        public void GameProgress_Disabled()
            => _gameProgress.StateMachine.SendEvent(States.Disabled);

        public void ProgressBarShimer_Hide()
            => _progressBarShimer.StateMachine.SendEvent(States.Hide);

        public void ProgressBarShimer_Start()
            => _progressBarShimer.StateMachine.SendEvent(States.Start);

        public void Lightning_Hide()
            => _lightning.StateMachine.SendEvent(States.Hide);

        public void Lightning_Start()
            => _lightning.StateMachine.SendEvent(States.Start);

        public void ProgressBarItemProgression_Static()
            => _progressBarItemProgression.StateMachine.SendEvent(States.Static);

        public void ProgressBarItemProgression_Animation()
            => _progressBarItemProgression.StateMachine.SendEvent(States.Animation);

        public void Shimer_Hide()
            => _shimer.StateMachine.SendEvent(States.Hide);

        public void Shimer_Start()
            => _shimer.StateMachine.SendEvent(States.Start);

        public void ItemProgression_Static()
            => _itemProgression.StateMachine.SendEvent(States.Static);

        public void ItemProgression_Animation()
            => _itemProgression.StateMachine.SendEvent(States.Animation);

        public void Tap_Hide()
            => _tap.StateMachine.SendEvent(States.Hide);

        public void Tap_Show()
            => _tap.StateMachine.SendEvent(States.Show);

        public void TapToPlay_Up()
            => _tapToPlay.StateMachine.SendEvent(States.Up);

        public void TapToPlay_Dis()
            => _tapToPlay.StateMachine.SendEvent(States.Dis);

        public void Raise_Show()
            => _raise.StateMachine.SendEvent(States.Show);

        public void Raise_Hide()
            => _raise.StateMachine.SendEvent(States.Hide);

        public void Timer_Days()
            => _timer.StateMachine.SendEvent(States.Days);

        public void Timer_Hours()
            => _timer.StateMachine.SendEvent(States.Hours);

        public void BtnInfo_Up()
            => _btn_info.StateMachine.SendEvent(States.Up);

        public void BtnExtraPick_Up()
            => _btnExtraPick.StateMachine.SendEvent(States.Up);

        public void BtnGoPlay_Up()
            => _btnGoPlay.StateMachine.SendEvent(States.Up);

        public void BtnGoPlay_Dis()
            => _btnGoPlay.StateMachine.SendEvent(States.Dis);

        public void BtnGoToBoard_Up()
            => _btnGoToBoard.StateMachine.SendEvent(States.Up);

        public void BtnGoToBoard_Dis()
            => _btnGoToBoard.StateMachine.SendEvent(States.Dis);

        public void Tooltip_Hide()
            => _tooltip.StateMachine.SendEvent(States.Hide);

        public void Tooltip_Show()
            => _tooltip.StateMachine.SendEvent(States.Show);

        public void TooltipBet_Hide()
            => _tooltip_bet.StateMachine.SendEvent(States.Hide);

        public void TooltipBet_Show()
            => _tooltip_bet.StateMachine.SendEvent(States.Show);

        public void TooltipContinue_Hide()
            => _tooltip_continue.StateMachine.SendEvent(States.Hide);

        public void TooltipContinue_Show()
            => _tooltip_continue.StateMachine.SendEvent(States.Show);

        public void Counter_Default()
            => _counter.StateMachine.SendEvent(States.Default);

        public void Counter_Unvisible()
            => _counter.StateMachine.SendEvent(States.Unvisible);

        public void ItemCollect_Off()
            => _itemCollect.StateMachine.SendEvent(States.Off);

        public void ItemCollect_On()
            => _itemCollect.StateMachine.SendEvent(States.On);

        public void ProgressUpdatedAnimation_Off()
            => _progressUpdatedAnimation.StateMachine.SendEvent(States.Off);

        public void ProgressUpdatedAnimation_On()
            => _progressUpdatedAnimation.StateMachine.SendEvent(States.On);

        public void ProgressSound_Default()
            => _progressSound.StateMachine.SendEvent(States.Default);

        public void ProgressSound_On()
            => _progressSound.StateMachine.SendEvent(States.On);

        #endregion


        #region Initialization

        /// <summary>
        /// Lookups are nested, so each parent must be found before its children. Two different
        /// nodes named "Shimer" and two named "ItemProgression" are told apart by searching under
        /// _gameProgress or under _progressBar. The base call comes after all fields are set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _gameProgress = _sceneObject.FindById<ControlNode>("gameProgress");
            _btnExtraPick = _sceneObject.FindById<ButtonNode>("btnExtraPick");
            _btnGoPlay = _sceneObject.FindById<ButtonNode>("btnGoPlay");
            _btnGoToBoard = _sceneObject.FindById<ButtonNode>("btnGoToBoard");
            _tooltip = _sceneObject.FindById<ControlNode>("tooltip");
            _tooltip_bet = _sceneObject.FindById<ControlNode>("tooltip_bet");
            _tooltip_continue = _sceneObject.FindById<ControlNode>("tooltip_continue");
            _counter = _sceneObject.FindById<ControlNode>("counter");
            _griphix_placeholder = _sceneObject.FindById<ControlNode>("griphix_placeholder");
            _renderTargetIcon = _sceneObject.FindById<RenderTargetNode>("RenderTargetIcon");
            _itemCollect = _sceneObject.FindById<ControlNode>("itemCollect");
            _progressUpdatedAnimation = _sceneObject.FindById<ControlNode>("progressUpdatedAnimation");
            _progressSound = _sceneObject.FindById<ControlNode>("progressSound");
            _progressBar = _gameProgress.FindById<ProgressBarNode>("ProgressBar");
            _shimer = _gameProgress.FindById<ControlNode>("Shimer");
            _itemProgression = _gameProgress.FindById<ControlNode>("ItemProgression");
            _tap = _gameProgress.FindById<ControlNode>("tap");
            _raise = _gameProgress.FindById<ControlNode>("raise");
            _timer = _gameProgress.FindById<ControlNode>("timer");
            _btn_info = _gameProgress.FindById<ButtonNode>("btn_info");
            _logoContainer = _btnGoToBoard.FindById<ColorCorrectionNode>("logoContainer");
            _progressTooltipMessage = _tooltip.FindById<ContainerNode>("progressTooltipMessage");
            _txtBet = _tooltip_bet.FindById<ContainerNode>("txtBet");
            _pickNumber = _counter.FindById<BitmapTextNode>("pickNumber");
            _itemsHolder = _griphix_placeholder.FindById<LinearLayoutGroupNode>("itemsHolder");
            _item_big = _progressUpdatedAnimation.FindById<TextureRendererNode>("item_big");
            _progressBarShimer = _progressBar.FindById<ControlNode>("Shimer");
            _lightning = _progressBar.FindById<ControlNode>("lightning");
            _progressBarItemProgression = _progressBar.FindById<ControlNode>("ItemProgression");
            _tapToPlay = _tap.FindById<ButtonNode>("tapToPlay");
            _txtDays = _timer.FindById<BitmapTextNode>("TxtDays");
            _txtHours = _timer.FindById<BitmapTextNode>("TxtHours");
            _txtMinutes = _timer.FindById<BitmapTextNode>("TxtMinutes");
            _txtSeconds = _timer.FindById<BitmapTextNode>("TxtSeconds");
            _txt = _txtBet.FindById<BitmapTextNode>("txt");

            base.InitializeComponents();
        }

        #endregion
    }
}
