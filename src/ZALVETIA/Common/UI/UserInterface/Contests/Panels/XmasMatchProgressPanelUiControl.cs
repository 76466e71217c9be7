/*
 * Shows a landscape progress panel for a memory board game and drives it by sending named events
 * to the state machines of nodes in its scene. InitializeComponents binds the nodes by id, and
 * OnInitialize wires button clicks to public events and registers two scene event filters. A
 * progress update can wait for an item collect animation, then moves the bar to its target over a
 * fixed time, then switches to the full bar state. The "lightningReady" filter completes a
 * TaskCompletionSource that UpdateProgressAsync awaits. Tooltips hide after a one-shot timer or on
 * any touch, and Dispose cancels the token source that several awaited calls receive.
 */
using ZALVETIA.Common.UI.UserInterface.MemoryBoardGame;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Input;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Scene.Resources;
using Slots.Common.Models;
using Slots.Common.Screen;
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using XLog;

namespace ZALVETIA.Common.UI.UserInterface.Contests.Panels
{
    /// <summary>
    /// Ties the class to a scene object for the landscape aspect; the ids looked up in
    /// InitializeComponents are searched in that scene.
    /// </summary>
    [SceneResource("XmasMatch/MemoryBoardGameProgressionPanel/progressionPanel@.object", SceneAspect.Landscape)]
    public class XmasMatchProgressPanelUiControl : UiControl, IMemoryBoardGameProgressPanelUiControl, IMemoryBoardGameTimerUi
    {
        /// <summary>
        /// Milliseconds passed as the duration to both progress bar animations, so a move from 0.2
        /// to 0.3 and a move from 0 to 1 are given the same 1000 ms.
        /// </summary>
        private const int ProgressAnimationDuration = 1000;
        /// <summary>
        /// One-shot delay in milliseconds after which a shown tooltip is hidden, unless a touch
        /// hides it first.
        /// </summary>
        private const  int TooltipShowDelayMs = 4000;
        /// <summary>
        /// Created once in the constructor and reused for every tooltip; ShowTooltip attaches
        /// Elapsed and StopTooltipTimer detaches it, so handlers do not pile up across calls.
        /// </summary>
        private readonly GameTimer _tooltipTimer;
        /// <summary>
        /// Replaced on each ItemCollectAsync call and completed by the "lightningReady" handler;
        /// TrySetResult and the null check let that handler run before any collect or run twice
        /// without throwing.
        /// </summary>
        TaskCompletionSource<bool> _taskSource;

        #region node refs
        protected ControlNode _gameProgress;
        protected ButtonNode _btnExtraPick;
        protected ButtonNode _btnGoPlay;
        protected ButtonNode _btnActivate;
        protected ButtonNode _btnGoToBoard;
        protected ControlNode _counter;
        protected ControlNode _tooltipGettingMore;
        protected ControlNode _tooltip;
        protected ControlNode _tooltip_bet;
        protected ControlNode _tapToPlayContainer;
        protected ControlNode _griphix_placeholder;

        protected ControlNode _itemCollect;
        protected ControlNode _progressUpdatedAnimation;
        protected ControlNode _glowAnimation;
        protected RenderTargetNode _renderTargetIcon;
        protected ControlNode _progressSound;
        protected ProgressBarNode _progressBar;

        protected ControlNode _lightning;
        protected ControlNode _bubbles;
        protected ControlNode _shimer;
        protected ControlNode _itemProgression;
        protected ControlNode _timer;
        protected ButtonNode _btn_info;

        protected ColorCorrectionNode _logoContainer;
        protected BitmapTextNode _pickNumber;
        protected SpriteNode _progressTooltipMessage;

        protected ContainerNode _txtBet;
        protected ButtonNode _btn_tap;

        protected LinearLayoutGroupNode _itemsHolder;

        protected TextureRendererNode _item_7;

        /// <summary>
        /// Looked up under _progressBar with the same ids that _lightning, _bubbles and _shimer use
        /// under _gameProgress, so each pair is two separate nodes driven separately.
        /// </summary>
        protected ControlNode _progressBarlightning;
        protected ControlNode _progressBarbubbles;
        protected ControlNode _progressBarShimer;

        protected RenderStatesNode _fx1;
        protected BitmapTextNode _txtDays;
        protected BitmapTextNode _txtHours;
        protected BitmapTextNode _txtMinutes;
        protected BitmapTextNode _txtSeconds;
        protected BitmapTextNode _txt;

        protected RenderStatesNode _lightningfx1;

        #endregion

        /// <summary>
        /// Cancelled in Dispose; its token goes to the bar animation in ShowProgressAnimationAsync,
        /// the full bar post and the item progression post.
        /// </summary>
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();

        /// <summary>
        /// Set by ShowProgressAnimationAsync only when progress equals exactly 1, and read by the
        /// "fullBarAnimHasEnded" filter to decide whether the shimmer starts; UpdateProgressAsync
        /// does not set it.
        /// </summary>
        public bool ProgressComplete { get; set; }

        /// <summary>
        /// Reads the live bar value, which changes during an animation; GetProgressBarValue returns
        /// the same value as a double.
        /// </summary>
        public float ProgressValue => _progressBar.Numeric.Value;

        /// <summary>
        /// One logger shared by all instances, named after the panel interface rather than this
        /// class.
        /// </summary>
        public static readonly Logger Log = LogManager.Default.GetLogger($"{nameof(IMemoryBoardGameProgressPanelUiControl)}");
        /// <summary>
        /// Event names sent to the nodes' state machines; the strings are passed as they are, so
        /// each must match an event in the scene's state machines.
        /// </summary>
        public static class States
        {
            public const string Active = "active"; 
            public const string FullBar = "fullBar"; 
            public const string Disabled = "disabled"; 
            public const string Hide = "hide"; 
            public const string Start = "start"; 
            public const string Show = "show"; 
            public const string Loop = "loop"; 
            public const string Static = "static"; 
            public const string Animation = "animation"; 
            public const string Days = "Days"; 
            public const string Hours = "Hours"; 
            public const string Up = "up"; 
            public const string UpActivate = "up_activate"; 
            public const string UpUpgrade = "up_upgrade"; 
            public const string UpMaxed = "up_maxed"; 
            public const string Dis = "dis"; 
            public const string Default = "default"; 
            public const string Unvisible = "unvisible"; 
            public const string Off = "off"; 
            public const string On = "on"; 
            public const string Fake = "fake"; 
        }

        /// <summary>
        /// Only the tooltip timer is made here; the node fields stay null until
        /// InitializeComponents runs.
        /// </summary>
        public XmasMatchProgressPanelUiControl(AbstractNode rootNode) : base(rootNode)
        {
            _tooltipTimer = new GameTimer(TooltipShowDelayMs, GameTimer.TimerMode.Once);
        }

        #region button actions
        /// <summary>
        /// GoToBoardButtonClicked is raised from three buttons: _btnGoToBoard, _btn_tap and
        /// _btnGoPlay.
        /// </summary>
        public event Action ActivateButtonClicked;
        public event Action ExtraPickClicked;
        public event Action GoToBoardButtonClicked;
        public event Action TutorialButtonClicked;

        #endregion
        public LinearLayoutGroupNode ItemsHolder => _itemsHolder;

        /// <summary>
        /// _btnGoToBoard gets GoToBoardEventInvoke as its own handler so UpdateProgressAsync can
        /// detach it; _btn_tap and _btnGoPlay raise the same event through OnGoToBoardButtonClicked
        /// and stay active during an update.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            _btnActivate.Clicked += OnUpgradeButtonClicked;
            _btnExtraPick.Clicked += OnExtraPickClicked;
            _btnGoToBoard.Clicked += GoToBoardEventInvoke;
            _btn_tap.Clicked += OnGoToBoardButtonClicked;
            _btnGoPlay.Clicked += OnGoToBoardButtonClicked;
            _btn_info.Clicked += TutorialClickedEventInvoke;

            SubscribeOnItemAnimEvent();
            SubscribeOnBarAnimEvent();
        }

        /// <summary>
        /// Clearing the filters first keeps a second call from adding a second handler for the same
        /// event.
        /// </summary>
        private void SubscribeOnItemAnimEvent()
        {
            _itemCollect.EventFilters.Clear();
            _itemCollect.EventFilters.Add(new EventFilterByEventName("lightningReady", 
                async () =>
                {
                    if (ProgressComplete)
                    {
                        Lightning_Start();
                        ProgressBarlightning_Start();
                    }
                    else
                    {
                        Lightning_Start();
                        ProgressBarlightning_Start();
                    }

                    // Completing the task only after the item progression animation has finished
                    // makes UpdateProgressAsync wait for that animation as well as for the
                    // lightning cue before it moves the bar.
                    await _itemProgression.PostStateMachineEventAsync(States.Animation, _cts.Token);
                    _taskSource?.TrySetResult(true);
                }
                ));
        }

        /// <summary>
        /// The shimmer starts at the end of the full bar animation only when ProgressComplete was
        /// set, which only ShowProgressAnimationAsync does.
        /// </summary>
        private void SubscribeOnBarAnimEvent()
        {
            _gameProgress.EventFilters.Clear();
            _gameProgress.EventFilters.Add(new EventFilterByEventName("fullBarAnimHasEnded", () =>
                    {
                        if (ProgressComplete)
                        {
                            Shimer_Start();
                        }
                    }
                ));
        }
      

        private void OnExtraPickClicked()
        {
            ExtraPickClicked?.Invoke();
        }

        private void OnGoToBoardButtonClicked()
        {
            GoToBoardButtonClicked?.Invoke();
        }

        private void OnUpgradeButtonClicked()
        {
            ActivateButtonClicked?.Invoke();
        }

        /// <summary>
        /// Picks hours mode or days mode. Example: 5 h 3 min 9 s has Days 0 and positive
        /// TotalHours, so it shows "05", "03" and "09". Example: 1.2 days shows "2 DAYS". A
        /// negative span returns and leaves the previous text. A zero span fails the TotalHours
        /// &gt; 0 test and shows "0 DAY".
        /// </summary>
        public void UpdateTime(TimeSpan timeSpan)
        {
            if (timeSpan.TotalDays < 0)
                return;

            if (timeSpan.Days == 0 && timeSpan.TotalHours > 0)
            {
                Timer_Hours();
                _txtHours.TextRenderer.Text =
                    string.Format("{0:00}", timeSpan.Hours);
                _txtMinutes.TextRenderer.Text =
                    string.Format("{0:00}", timeSpan.Minutes);
                _txtSeconds.TextRenderer.Text =
                    string.Format("{0:00}", timeSpan.Seconds);
            }
            else
            {
                Timer_Days();
                var timeDaysRounded = timeSpan.TotalDays;
                // Ceiling rounds any part day up, and the plural is chosen on the unrounded value.
                // Exactly 1 day gives "1 DAY", because 1 > 1 is false, while 1.01 days gives "2
                // DAYS".
                _txtDays.TextRenderer.Text =
                    Math.Ceiling(timeDaysRounded).ToString(CultureInfo.InvariantCulture) + (timeDaysRounded > 1 ? " DAYS" : " DAY");
            }
        }

        /// <summary>
        /// The exact equality means 0.999 leaves ProgressComplete false. Raising the draw order
        /// keeps the collect node above its siblings. The returned task is the bar animation from
        /// the current value to the target; unlike UpdateProgressAsync, it does not wait for an
        /// item collect.
        /// </summary>
        public Task ShowProgressAnimationAsync(double currentProgress)
        {
            ProgressComplete = currentProgress == 1;
            _itemCollect.DrawOrder = int.MaxValue;
            ProgressUpdatedAnimation_On();
            ProgressSound_On();
            var anim = _progressBar.GetAnimateProgressBarValueAction(_progressBar.Numeric.Value, (float)currentProgress,ProgressAnimationDuration );
            return _progressBar.StartActionAsync(anim, _cts.Token);
        }

        /// <summary>
        /// Sets the bar's numeric values with bounds 0 and 1 and no animation, so callers pass
        /// progress in the 0..1 range that the rest of the class assumes.
        /// </summary>
        public void SetProgressValue(float progress)
        {
            _progressBar.Numeric.SetValues(0, progress, 1);
        }

        /// <summary>
        /// Returns at once when the node is already in the fullBar state, so repeated full progress
        /// updates do not post the event again.
        /// </summary>
        public Task ShowFullBarAsync()
        {
            if (_gameProgress.GetActiveStateId() == States.FullBar)
                return Task.CompletedTask;

            return _gameProgress.PostStateMachineEventAsync(States.FullBar, _cts.Token);
        }

        /// <summary>
        /// Fire-and-forget counterpart of ShowFullBarAsync: it sends the event without checking the
        /// current state and without waiting.
        /// </summary>
        public void StartFullBarAnimation()
        {
            GameProgress_FullBar();
        }

        /// <summary>
        /// Hides all three tooltips and detaches the timer and touch handlers first, so only one
        /// tooltip is shown and the handlers are never attached twice; an unlisted tooltip type
        /// falls back to the default tooltip.
        /// </summary>
        public void ShowTooltip(MemoryBoardGameProgressPanelTooltipType tooltipType)
        {
            OnTooltipTimerElapsed();
            
            switch (tooltipType)
            {
                case MemoryBoardGameProgressPanelTooltipType.Default:
                    Tooltip_Show();
                    break;
                case MemoryBoardGameProgressPanelTooltipType.Bet:
                    TooltipBet_Show();
                    break;
                case MemoryBoardGameProgressPanelTooltipType.GettingMore:
                    TooltipGettingMore_Show();
                    break;
                default:
                    Tooltip_Show();
                    break;
            }

            _tooltipTimer.Elapsed += OnTooltipTimerElapsed;
            _tooltipTimer.Start();
            // Any touch down anywhere on the platform touch panel hides the tooltip before the
            // timer elapses.
            Game.Platform.TouchPanel.Down += OnTouchAnywhere;
        }

        /// <summary>
        /// Shared by the timer, the touch handler and ShowTooltip. It hides every tooltip kind
        /// whichever one is showing, so an already hidden tooltip receives Hide again.
        /// </summary>
        private void OnTooltipTimerElapsed()
        {
            StopTooltipTimer();
            Tooltip_Hide();
            TooltipBet_Hide();
            TooltipGettingMore_Hide();
        }

        /// <summary>
        /// Hides the lightning and shimmer effects, both on the panel and inside the progress bar;
        /// the bubbles are not changed.
        /// </summary>
        public void HideAllShining()
        { 
            ProgressBarShimer_Hide();
            ProgressBarlightning_Hide();
            Lightning_Hide();
            Shimer_Hide();
        }

        /// <summary>
        /// Detaches the global touch handler and stops the timer, so a tooltip dismissal runs once
        /// even when both the touch and the timer could fire; Dispose also calls it.
        /// </summary>
        private void StopTooltipTimer()
        {
            Game.Platform.TouchPanel.Down -= OnTouchAnywhere;

            if (_tooltipTimer != null)
            {
                _tooltipTimer.Stop();
                _tooltipTimer.Elapsed -= OnTooltipTimerElapsed;
            }
        }

        /// <summary>
        /// The touch data is ignored; any touch counts as a dismissal.
        /// </summary>
        private void OnTouchAnywhere(Touch arg1)
        {
            OnTooltipTimerElapsed();
        }

        /// <summary>
        /// Handler used only for _btnGoToBoard; it is detached while UpdateProgressAsync runs and
        /// again in Dispose.
        /// </summary>
        void GoToBoardEventInvoke()
        {
            GoToBoardButtonClicked?.Invoke();
        }
        void TutorialClickedEventInvoke()
        {
            TutorialButtonClicked?.Invoke();
        }

        /// <summary>
        /// Each call adds one more child to the logo container inside the go-to-board button;
        /// earlier logos are not removed.
        /// </summary>
        public void InitLogo(WebImageNode webImageNode)
        {
            _logoContainer.AddChild(webImageNode);
        }

        /// <summary>
        /// Clicks on _btnGoToBoard are ignored until the update finishes. With the collect
        /// animation, the bar waits for "lightningReady" and the item progression animation. The
        /// bar then animates to the target, and a value of 1 or more ends in the full bar state.
        /// totalValue is only logged.
        /// </summary>
        public async Task UpdateProgressAsync(double currentProgress, double totalValue, bool withCollectAnimation)
        {
            _btnGoToBoard.Clicked -= GoToBoardEventInvoke;
            
            Log.Info($"{nameof(UpdateProgressAsync)} : Progress updated to currentValue = {currentProgress} from totalValue = {totalValue}");
            _itemCollect.DrawOrder = int.MaxValue;
            if (withCollectAnimation)
            {
                ProgressUpdatedAnimation_On();
                ProgressSound_On();
                await ItemCollectAsync();
            }

            var anim = _progressBar.GetAnimateProgressBarValueAction(_progressBar.Numeric.Value, (float)currentProgress, ProgressAnimationDuration);
            // Awaited so the full bar check below runs only after the bar has reached its new
            // value.
            await _progressBar.StartActionAsync(anim);

            // Uses >= here, while ShowProgressAnimationAsync uses ==, so a value such as 1.05
            // still reaches the full bar state.
            if (currentProgress >= 1) 
                await ShowFullBarAsync();

            _btnGoToBoard.Clicked += GoToBoardEventInvoke;
        }

        /// <summary>
        /// The source is created before the events are sent so that the handler sees it. Sending
        /// Off before On moves the node out of the on state first, even when it is already on.
        /// </summary>
        private Task ItemCollectAsync()
        {
            _taskSource = new TaskCompletionSource<bool>();
            ItemCollect_Off();
            ItemCollect_On();
            return _taskSource.Task;
        }

        /// <summary>
        /// Same value as ProgressValue, widened to double.
        /// </summary>
        public double GetProgressBarValue()
        {
            return _progressBar.Numeric.Value;
        }

        /// <summary>
        /// Shows the text exactly as given; the caller formats it.
        /// </summary>
        public void SetExtraPicksAmount(string extraPicksAmount)
        {
            _pickNumber.TextLineRenderer.Text = extraPicksAmount;
        }

        /// <summary>
        /// Only sets the bet tooltip text; ShowTooltip with the Bet type makes it visible.
        /// </summary>
        public void SetTooltipBetTxt(string message)
        {
            _txt.TextLineRenderer.Text = message;
        }

        /// <summary>
        /// Gives callers of the interface the control itself.
        /// </summary>
        public UiControl GetUiControl()
        {
            return this;
        }

        /// <summary>
        /// Shows only the extra pick button; ActivateGoPlayBtn shows the other one, so exactly one
        /// of the two is visible after either call.
        /// </summary>
        public void ActivateExtraPicksBtn()
        {
            _btnExtraPick.Visible = true;
            _btnGoPlay.Visible = false;
        }

        public void ActivateGoPlayBtn()
        {
            _btnExtraPick.Visible = false;
            _btnGoPlay.Visible = true;
        }

        /// <summary>
        /// Cancellation runs on both dispose paths, before the managed cleanup. StopTooltipTimer
        /// detaches the global touch handler so the touch panel no longer calls into this control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _cts.Cancel();
            
            if (disposing)
            {
                _btnActivate.Clicked -= OnUpgradeButtonClicked;
                _btnGoToBoard.Clicked -= GoToBoardEventInvoke;
                _btn_info.Clicked -= TutorialClickedEventInvoke;
                StopTooltipTimer();
            }

            base.Dispose(disposing);
        }

        #region state machines
    /// <summary>
    /// One-line wrappers that send a States event with SendEvent, which does not wait; paths that
    /// need to wait use PostStateMachineEventAsync instead.
    /// </summary>
    public void GameProgress_Active() => _gameProgress.StateMachine.SendEvent(States.Active);
    public void GameProgress_FullBar() => _gameProgress.StateMachine.SendEvent(States.FullBar);
    public void GameProgress_Disabled() => _gameProgress.StateMachine.SendEvent(States.Disabled);
    public void ProgressBarlightning_Hide() => _progressBarlightning.StateMachine.SendEvent(States.Hide);
    public void ProgressBarlightning_Start() => _progressBarlightning.StateMachine.SendEvent(States.Start);
    public void ProgressBarbubbles_Show() => _progressBarbubbles.StateMachine.SendEvent(States.Show);
    public void ProgressBarbubbles_Disabled() => _progressBarbubbles.StateMachine.SendEvent(States.Disabled);
    public void ProgressBarShimer_Hide() => _progressBarShimer.StateMachine.SendEvent(States.Hide);
    public void ProgressBarShimer_Start() => _progressBarShimer.StateMachine.SendEvent(States.Start);
    public void ProgressBarShimer_Loop() => _progressBarShimer.StateMachine.SendEvent(States.Loop);
    public void Lightning_Hide() => _lightning.StateMachine.SendEvent(States.Hide);
    public void Lightning_Start() => _lightning.StateMachine.SendEvent(States.Start);
    public void Bubbles_Show() => _bubbles.StateMachine.SendEvent(States.Show);
    public void Bubbles_Disabled() => _bubbles.StateMachine.SendEvent(States.Disabled);
    public void Shimer_Hide() => _shimer.StateMachine.SendEvent(States.Hide);
    public void Shimer_Start() => _shimer.StateMachine.SendEvent(States.Start);
    public void Shimer_Loop() => _shimer.StateMachine.SendEvent(States.Loop);
    public void ItemProgression_Static() => _itemProgression.StateMachine.SendEvent(States.Static);
    public void ItemProgression_Animation() => _itemProgression.StateMachine.SendEvent(States.Animation);
    public void Timer_Days() => _timer.StateMachine.SendEvent(States.Days);
    public void Timer_Hours() => _timer.StateMachine.SendEvent(States.Hours);
    public void BtnInfo_Up() => _btn_info.StateMachine.SendEvent(States.Up);
    public void BtnExtraPick_Up() => _btnExtraPick.StateMachine.SendEvent(States.Up);
    public void BtnGoPlay_Up() => _btnGoPlay.StateMachine.SendEvent(States.Up);
    public void BtnActivate_UpActivate() => _btnActivate.StateMachine.SendEvent(States.UpActivate);
    public void BtnActivate_UpUpgrade() => _btnActivate.StateMachine.SendEvent(States.UpUpgrade);
    public void BtnActivate_UpMaxed() => _btnActivate.StateMachine.SendEvent(States.UpMaxed);
    public void BtnGoToBoard_Up() => _btnGoToBoard.StateMachine.SendEvent(States.Up);
    public void BtnGoToBoard_Dis() => _btnGoToBoard.StateMachine.SendEvent(States.Dis);
    public void Counter_Default() => _counter.StateMachine.SendEvent(States.Default);
    public void Counter_Unvisible() => _counter.StateMachine.SendEvent(States.Unvisible);
    public void TooltipGettingMore_Hide() => _tooltipGettingMore.StateMachine.SendEvent(States.Hide);
    public void TooltipGettingMore_Show() => _tooltipGettingMore.StateMachine.SendEvent(States.Show);
    public void Tooltip_Hide() => _tooltip.StateMachine.SendEvent(States.Hide);
    public void Tooltip_Show() => _tooltip.StateMachine.SendEvent(States.Show);
    public void TooltipBet_Hide() => _tooltip_bet.StateMachine.SendEvent(States.Hide);
    public void TooltipBet_Show() => _tooltip_bet.StateMachine.SendEvent(States.Show);
    public void TapToPlayContainer_Hide() => _tapToPlayContainer.StateMachine.SendEvent(States.Hide);
    public void TapToPlayContainer_Show() => _tapToPlayContainer.StateMachine.SendEvent(States.Show);
    public void BtnTap_Up() => _btn_tap.StateMachine.SendEvent(States.Up);
    public void ItemCollect_Off() => _itemCollect.StateMachine.SendEvent(States.Off);
    public void ItemCollect_On() => _itemCollect.StateMachine.SendEvent(States.On);
    public void ItemCollect_Fake() => _itemCollect.StateMachine.SendEvent(States.Fake);
    public void ProgressUpdatedAnimation_Off() => _progressUpdatedAnimation.StateMachine.SendEvent(States.Off);
    public void ProgressUpdatedAnimation_On() => _progressUpdatedAnimation.StateMachine.SendEvent(States.On);
    public void ProgressUpdatedAnimation_Disabled() => _progressUpdatedAnimation.StateMachine.SendEvent(States.Disabled);
    public void GlowAnimation_Hide() => _glowAnimation.StateMachine.SendEvent(States.Hide);
    public void GlowAnimation_Show() => _glowAnimation.StateMachine.SendEvent(States.Show);
    public void ProgressSound_Default() => _progressSound.StateMachine.SendEvent(States.Default);
    public void ProgressSound_On() => _progressSound.StateMachine.SendEvent(States.On);
    #endregion

        /// <summary>
        /// Parents are resolved before the nodes searched inside them, for example _gameProgress,
        /// then _progressBar, then _progressBarlightning; base initialization runs after all fields
        /// are set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _gameProgress = _sceneObject.FindById<ControlNode>("gameProgress");
            _btnExtraPick = _sceneObject.FindById<ButtonNode>("btnExtraPick");
            _btnGoPlay = _sceneObject.FindById<ButtonNode>("btnGoPlay");
            _btnActivate = _sceneObject.FindById<ButtonNode>("btnActivate");
            _btnGoToBoard = _sceneObject.FindById<ButtonNode>("btnGoToBoard");
            _counter = _sceneObject.FindById<ControlNode>("counter");
            _tooltipGettingMore = _sceneObject.FindById<ControlNode>("tooltipGettingMore");
            _tooltip = _sceneObject.FindById<ControlNode>("tooltip");
            _tooltip_bet = _sceneObject.FindById<ControlNode>("tooltip_bet");
            _tapToPlayContainer = _sceneObject.FindById<ControlNode>("tapToPlayContainer");
            _griphix_placeholder = _sceneObject.FindById<ControlNode>("griphix_placeholder");
            _itemCollect = _sceneObject.FindById<ControlNode>("itemCollect");
            _progressUpdatedAnimation = _sceneObject.FindById<ControlNode>("progressUpdatedAnimation");
            _glowAnimation = _sceneObject.FindById<ControlNode>("glowAnimation");
            _renderTargetIcon = _sceneObject.FindById<RenderTargetNode>("RenderTargetIcon");
            _progressSound = _sceneObject.FindById<ControlNode>("progressSound");
            // Searched within _gameProgress rather than the whole scene, which keeps it apart from
            // other nodes named "ProgressBar".
            _progressBar = _gameProgress.FindById<ProgressBarNode>("ProgressBar");
            _lightning = _gameProgress.FindById<ControlNode>("lightning");
            _bubbles = _gameProgress.FindById<ControlNode>("bubbles");
            _shimer = _gameProgress.FindById<ControlNode>("Shimer");
            _itemProgression = _gameProgress.FindById<ControlNode>("ItemProgression");
            _timer = _gameProgress.FindById<ControlNode>("timer");
            _btn_info = _gameProgress.FindById<ButtonNode>("btn_info");
            _logoContainer = _btnGoToBoard.FindById<ColorCorrectionNode>("logoContainer");
            _pickNumber = _counter.FindById<BitmapTextNode>("pickNumber");
            _progressTooltipMessage = _tooltipGettingMore.FindById<SpriteNode>("progressTooltipMessage");
            _txtBet = _tooltip_bet.FindById<ContainerNode>("txtBet");
            _btn_tap = _tapToPlayContainer.FindById<ButtonNode>("btn_tap");
            _itemsHolder = _griphix_placeholder.FindById<LinearLayoutGroupNode>("itemsHolder");
            _item_7 = _itemCollect.FindById<TextureRendererNode>("item_7");
            _progressBarlightning = _progressBar.FindById<ControlNode>("lightning");
            _progressBarbubbles = _progressBar.FindById<ControlNode>("bubbles");
            _progressBarShimer = _progressBar.FindById<ControlNode>("Shimer");
            _fx1 = _lightning.FindById<RenderStatesNode>("fx1");
            _txtDays = _timer.FindById<BitmapTextNode>("TxtDays");
            _txtHours = _timer.FindById<BitmapTextNode>("TxtHours");
            _txtMinutes = _timer.FindById<BitmapTextNode>("TxtMinutes");
            _txtSeconds = _timer.FindById<BitmapTextNode>("TxtSeconds");
            _txt = _txtBet.FindById<BitmapTextNode>("txt");
            _lightningfx1 = _progressBarlightning.FindById<RenderStatesNode>("fx1");
            base.InitializeComponents();
        }
    }
}
