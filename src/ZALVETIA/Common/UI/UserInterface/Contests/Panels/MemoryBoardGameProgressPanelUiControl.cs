/*
 * Drives the memory board game's progress panel, which is loaded from a scene object.
 * InitializeComponents resolves the scene nodes by id into fields, and OnInitialize then wires
 * button clicks to public events and hooks two named scene events. Most visual changes are made by
 * sending a States name to a node's state machine. UpdateProgressAsync can play a collect
 * animation and wait for it through a TaskCompletionSource, which the "lightningReady" scene
 * handler completes. It then animates the bar and switches to the full-bar state once progress
 * reaches 1. A shared cancellation source is cancelled on Dispose, and a one-shot timer with a
 * touch handler hides tooltips.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.MemoryBoardGame;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Input;
using Monosyne.Renderers;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Tools.Attributes;
using Slots.Common;
using Slots.Common.Models;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using XLog;

namespace ZALVETIA.Common.UI.UserInterface.Contests.Panels;

/// <summary>
/// Binds the control to this scene object for every aspect, so each id looked up in
/// InitializeComponents has to exist in that scene.
/// </summary>
[SceneResource("GrowingFortunes/MemoryBoardGameProgressionPanel/progressionPanel@.object", SceneAspect.All)]
public class MemoryBoardGameProgressPanelUiControl : UiControl, IMemoryBoardGameProgressPanelUiControl, IMemoryBoardGameTimerUi
{
    /// <summary>
    /// Its token is passed to state-machine posts and to the progress animation in
    /// ShowProgressAnimationAsync. Dispose cancels it, so animations still being awaited are
    /// stopped when the control is torn down.
    /// </summary>
    private readonly CancellationTokenSource _cts = new();

    public static readonly Logger Log = LogManager.Default.GetLogger(nameof(MemoryBoardGameProgressPanelUiControl));
    /// <summary>
    /// Bar animation length in milliseconds, used by both ShowProgressAnimationAsync and
    /// UpdateProgressAsync.
    /// </summary>
    private const int ProgressAnimationDuration = 1000;
    /// <summary>
    /// Time in milliseconds before a shown tooltip hides itself, unless a touch hides it sooner.
    /// </summary>
    private const int TooltipShowDelayMs = 4000;
    /// <summary>
    /// Created once in the constructor as a one-shot timer and reused by each ShowTooltip call.
    /// </summary>
    private readonly GameTimer _tooltipTimer;

    /// <summary>
    /// Set anew by each ItemCollectAsync call and completed by the "lightningReady" handler. It
    /// stays null until the first collect, which is why the handler uses a null-conditional call.
    /// </summary>
    private TaskCompletionSource<bool> _taskSource;

    /// <summary>
    /// Event names sent to node state machines, so they must match the names defined in the scene.
    /// FullBar is also compared with the active state id in ShowFullBarAsync, where it serves as a
    /// state name as well.
    /// </summary>
    public static class States
    {
        public const String Active            = "active";
        public const String FullBar           = "fullBar";
        public const String Disabled          = "disabled";
        public const String Hide              = "hide";
        public const String Start             = "start";
        public const String Static            = "static";
        public const String Animation         = "animation";
        public const String Days              = "Days";
        public const String Hours             = "Hours";
        public const String Up                = "up";
        public const String UpActivate        = "up_activate";
        public const String UpUpgrade         = "up_upgrade";
        public const String UpMaxed           = "up_maxed";
        public const String Dis               = "dis";
        public const String Default           = "default";
        public const String Unvisible         = "unvisible";
        public const String Show              = "show";
        public const String Off               = "off";
        public const String On                = "on";
        public const String Fake              = "fake";
    }

    /// <summary>
    /// Set by ShowProgressAnimationAsync when the target equals 1. The "fullBarAnimHasEnded"
    /// handler starts the shimmer only while this is true.
    /// </summary>
    public bool ProgressComplete { get; set; }

    #region Scene XML objects

    /// <summary>
    /// Every node field starts as null! and is assigned in InitializeComponents, so none may be
    /// used before that method has run.
    /// </summary>
    protected ControlNode              _gameProgress               = null!;
    protected ButtonNode               _btnExtraPick               = null!;
    protected ButtonNode               _btnGoPlay                  = null!;
    protected ButtonNode               _btnActivate                = null!;
    protected ButtonNode               _btnGoToBoard               = null!;
    protected ControlNode              _counter                    = null!;
    protected ControlNode              _tooltipGettingMore         = null!;
    protected ControlNode              _tooltip                    = null!;
    protected ControlNode              _tooltip_bet                = null!;
    protected ControlNode              _tapToPlayContainer         = null!;
    protected ControlNode              _griphix_placeholder        = null!;
    protected ControlNode              _itemCollect                = null!;
    protected ControlNode              _progressUpdatedAnimation   = null!;
    protected RenderTargetNode         _renderTargetIcon           = null!;
    protected ControlNode              _progressSound              = null!;
    protected ProgressBarNode          _progressBar                = null!;
    protected ControlNode              _lightning                  = null!;
    protected ControlNode              _shimer                     = null!;
    protected ControlNode              _itemProgression            = null!;
    protected ControlNode              _timer                      = null!;
    protected ButtonNode               _btn_info                   = null!;
    protected ColorCorrectionNode      _logoContainer              = null!;
    protected BitmapTextNode           _pickNumber                 = null!;
    protected SpriteNode               _progressTooltipMessage     = null!;
    protected ContainerNode            _txtBet                     = null!;
    protected ButtonNode               _btn_tap                    = null!;
    protected LinearLayoutGroupNode    _itemsHolder                = null!;
    protected TextureRendererNode      _item_1                     = null!;
    protected TextureRendererNode      _item_2                     = null!;
    protected TextureRendererNode      _item_big                   = null!;
    /// <summary>
    /// FindAllById fills these with every node under _itemCollect that carries the id, not just the
    /// first one.
    /// </summary>
    protected IReadOnlyCollection<TextureRendererNode> _itemCollectitem_4 = null!;
    protected IReadOnlyCollection<TextureRendererNode> _itemCollectitem_7 = null!;
    protected ControlNode              _progressBarlightning       = null!;
    protected ControlNode              _progressBarShimer          = null!;
    protected BitmapTextNode           _txtDays                    = null!;
    protected BitmapTextNode           _txtHours                   = null!;
    protected BitmapTextNode           _txtMinutes                 = null!;
    protected BitmapTextNode           _txtSeconds                 = null!;
    protected BitmapTextNode           _txt                        = null!;

    #endregion


    /// <summary>
    /// Same value as GetProgressBarValue, but returned as the bar's float.
    /// </summary>
    public float ProgressValue => _progressBar.Numeric.Value;

    public LinearLayoutGroupNode ItemsHolder => _itemsHolder;

    /// <summary>
    /// Raised from _btnActivate through OnUpgradeButtonClicked.
    /// </summary>
    public event Action? ActivateButtonClicked;

    public event Action? ExtraPickClicked;

    /// <summary>
    /// Raised by three buttons: _btn_tap, _btnGoPlay and _btnGoToBoard.
    /// </summary>
    public event Action? GoToBoardButtonClicked;

    public event Action? TutorialButtonClicked;


    /// <summary>
    /// Only the tooltip timer is created here. The scene nodes are resolved later in
    /// InitializeComponents.
    /// </summary>
    public MemoryBoardGameProgressPanelUiControl(AbstractNode rootNode) : base(rootNode)
    {
        _tooltipTimer = new GameTimer(TooltipShowDelayMs, GameTimer.TimerMode.Once);
    }

    /// <summary>
    /// Relies on the fields filled by InitializeComponents. _btnGoToBoard goes through its own
    /// handler, GoToBoardEventInvoke, so that UpdateProgressAsync can detach it on its own for the
    /// duration of an update.
    /// </summary>
    protected override void OnInitialize()
    {
        base.OnInitialize();

        _btnActivate.Clicked  += OnUpgradeButtonClicked;
        _btnExtraPick.Clicked += OnExtraPickClicked;
        _btnGoToBoard.Clicked += GoToBoardEventInvoke;
        _btn_tap.Clicked      += OnGoToBoardButtonClicked;
        _btnGoPlay.Clicked    += OnGoToBoardButtonClicked;
        _btn_info.Clicked     += TutorialClickedEventInvoke;

        SubscribeOnItemAnimEvent();
        SubscribeOnBarAnimEvent();
    }

    private void SubscribeOnItemAnimEvent()
    {
        // Clearing the filters first means a repeated subscription leaves exactly one
        // "lightningReady" handler.
        _itemCollect.EventFilters.Clear();
        // In either branch the lightning effects start first. The handler then awaits the item
        // progression "animation" event, and only after that releases the task ItemCollectAsync
        // returned, so UpdateProgressAsync resumes once the item animation has been posted.
        _itemCollect.EventFilters.Add(new EventFilterByEventName("lightningReady", async () =>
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


            await _itemProgression.PostStateMachineEventAsync("animation", _cts.Token);

            _taskSource?.TrySetResult(true);
        }));
    }

    private void SubscribeOnBarAnimEvent()
    {
        // Cleared for the same reason as in SubscribeOnItemAnimEvent: one handler per
        // subscription.
        _gameProgress.EventFilters.Clear();
        _gameProgress.EventFilters.Add(new EventFilterByEventName("fullBarAnimHasEnded", () =>
        {
            if (ProgressComplete)
            {
                Shimer_Start();
            }
        }));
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
    /// A negative span does nothing. With zero whole days and some hours left, the timer shows
    /// zero-padded hours, minutes and seconds: 5 h 7 min 9 s gives "05", "07" and "09". Otherwise
    /// it switches to the days layout.
    /// </summary>
    public void UpdateTime(TimeSpan timeSpan)
    {
        if (timeSpan.TotalDays < 0)
        {
            return;
        }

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

            var totalDays = timeSpan.TotalDays;

            // Days round up. 1 day 3 h has TotalDays 1.125 and shows "2 DAYS", while exactly 1 day
            // gives 1 and, because 1 is not greater than 1, " DAY".
            _txtDays.TextRenderer.Text = Math.Ceiling(totalDays).ToString(CultureInfo.InvariantCulture) + (totalDays > 1 ? " DAYS" : " DAY");
        }
    }

    /// <summary>
    /// Completion means being within double.Epsilon of 1, so 0.9999 does not count. This method
    /// does not play the collect animation or switch to the full bar; it only starts the effects
    /// and animates the bar.
    /// </summary>
    public Task ShowProgressAnimationAsync(double currentProgress)
    {
        ProgressComplete = Math.Abs(currentProgress - 1.0) < double.Epsilon;

        // The largest possible draw order, which keeps the collect node ahead of the nodes around
        // it while it animates.
        _itemCollect.DrawOrder = int.MaxValue;
        
        ProgressUpdatedAnimation_On();
        ProgressSound_On();


        // Animates from the bar's current value to the target over ProgressAnimationDuration. The
        // returned task is tied to _cts.
        var action = _progressBar.GetAnimateProgressBarValueAction(_progressBar.Numeric.Value, (float)currentProgress, ProgressAnimationDuration);
        return _progressBar.StartActionAsync(action, _cts.Token);
    }
    
    /// <summary>
    /// Sets the bar instantly, with no animation, on the same 0 to 1 scale the animated methods
    /// use.
    /// </summary>
    public void SetProgressValue(float progress)
    {
        _progressBar.Numeric.SetValues(0, progress, 1);
    }

    /// <summary>
    /// Skips the post when the node is already in the fullBar state, so an already full bar is not
    /// sent the event again. Otherwise the returned task follows the state-machine post.
    /// </summary>
    public Task ShowFullBarAsync()
    {
        if (_gameProgress.GetActiveStateId() == States.FullBar)
        {
            return Task.CompletedTask;
        }

        return _gameProgress.PostStateMachineEventAsync(States.FullBar, _cts.Token);
    }

    /// <summary>
    /// Sends the same fullBar event as ShowFullBarAsync, but unconditionally and without waiting.
    /// </summary>
    public void StartFullBarAnimation()
    {
        GameProgress_FullBar();
    }

    /// <summary>
    /// Calling the hide routine first hides any visible tooltip and detaches the timer and touch
    /// handlers. Repeated calls therefore never stack subscriptions or show two tooltips. An
    /// unlisted type falls back to the default tooltip.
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

        // Exactly one Elapsed handler and one touch handler are attached, and each is removed
        // again by StopTooltipTimer.
        _tooltipTimer.Elapsed += OnTooltipTimerElapsed;
        _tooltipTimer.Start();

        Game.Platform.TouchPanel.Down += OnTouchAnywhere;
    }
    
    /// <summary>
    /// Hides all three tooltips whichever one was shown. It serves as the timer's Elapsed handler,
    /// the touch handler and the reset step in ShowTooltip.
    /// </summary>
    private void OnTooltipTimerElapsed()
    {
        StopTooltipTimer();

        Tooltip_Hide();
        TooltipBet_Hide();
        TooltipGettingMore_Hide();
    }

    /// <summary>
    /// Sends Hide to the two bar effects and the two panel-level effects that Lightning_Start and
    /// Shimer_Start can start.
    /// </summary>
    public void HideAllShining()
    {
        ProgressBarShimer_Hide();
        ProgressBarlightning_Hide();
        Lightning_Hide();
        Shimer_Hide();
    }

    /// <summary>
    /// Removing a handler that is not attached is a no-op for C# events, so this can run whether or
    /// not a tooltip is showing.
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
    /// The touch data is ignored; any press on the panel hides the tooltip.
    /// </summary>
    private void OnTouchAnywhere(Touch arg1)
    {
        OnTooltipTimerElapsed();
    }

    private void GoToBoardEventInvoke()
    {
        GoToBoardButtonClicked?.Invoke();
    }

    private void TutorialClickedEventInvoke()
    {
        TutorialButtonClicked?.Invoke();
    }

    /// <summary>
    /// The image is added under the logo container inside _btnGoToBoard.
    /// </summary>
    public void InitLogo(WebImageNode webImageNode)
    {
        _logoContainer.AddChild(webImageNode);
    }

    /// <summary>
    /// GoToBoardEventInvoke is detached for the whole update, so clicks on _btnGoToBoard raise
    /// nothing while it runs. The order is: optional collect animation awaited until
    /// "lightningReady" has been handled, then the bar animation, then the full bar once the value
    /// reaches 1. The handler is attached again at the end.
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


        var action = _progressBar.GetAnimateProgressBarValueAction(_progressBar.Numeric.Value, (float)currentProgress, ProgressAnimationDuration);
        await _progressBar.StartActionAsync(action);

        // Here any value of 1 or more counts, unlike the epsilon comparison in
        // ShowProgressAnimationAsync.
        if (currentProgress >= 1)
        {
            await ShowFullBarAsync();
        }

        _btnGoToBoard.Clicked += GoToBoardEventInvoke;
    }

    /// <summary>
    /// Sending Off before On restarts the collect state, so the animation plays again even if the
    /// node was already on. The returned task completes when the scene raises "lightningReady".
    /// </summary>
    private Task ItemCollectAsync()
    {
        _taskSource = new TaskCompletionSource<bool>();

        ItemCollect_Off();
        ItemCollect_On();

        return _taskSource.Task;
    }

    public double GetProgressBarValue() => _progressBar.Numeric.Value;

    /// <summary>
    /// The text is shown exactly as given, so the caller does any number formatting.
    /// </summary>
    public void SetExtraPicksAmount(String extraPicksAmount)
    {
        _pickNumber.TextLineRenderer.Text = extraPicksAmount;
    }

    public void SetTooltipBetTxt(String message)
    {
        _txt.TextLineRenderer.Text = message;
    }
    
    public UiControl GetUiControl() => this;

    /// <summary>
    /// This and ActivateGoPlayBtn keep exactly one of the two buttons visible.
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
    /// Cancelling comes before the disposing check, so pending animations stop on either path. Only
    /// when disposing are the handlers removed and the tooltip timer and touch subscription
    /// stopped.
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

    /// <summary>
    /// Each helper below sends one States name to one node's state machine without waiting for the
    /// transition. The name reads as node, then event.
    /// </summary>
    public void GameProgress_Active() => _gameProgress.StateMachine.SendEvent(States.Active);
    public void GameProgress_FullBar() => _gameProgress.StateMachine.SendEvent(States.FullBar);
    public void GameProgress_Disabled() => _gameProgress.StateMachine.SendEvent(States.Disabled);
    public void ProgressBarlightning_Hide() => _progressBarlightning.StateMachine.SendEvent(States.Hide);
    public void ProgressBarlightning_Start() => _progressBarlightning.StateMachine.SendEvent(States.Start);
    public void ProgressBarShimer_Hide() => _progressBarShimer.StateMachine.SendEvent(States.Hide);
    public void ProgressBarShimer_Start() => _progressBarShimer.StateMachine.SendEvent(States.Start);
    public void Lightning_Start() => _lightning.StateMachine.SendEvent(States.Start);
    public void Lightning_Hide() => _lightning.StateMachine.SendEvent(States.Hide);
    public void Shimer_Hide() => _shimer.StateMachine.SendEvent(States.Hide);
    public void Shimer_Start() => _shimer.StateMachine.SendEvent(States.Start);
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
    public void ProgressSound_Default() => _progressSound.StateMachine.SendEvent(States.Default);
    public void ProgressSound_On() => _progressSound.StateMachine.SendEvent(States.On);

    /// <summary>
    /// The lookup order matters, because nested lookups search nodes found earlier in this method.
    /// For example, _progressBar comes from _gameProgress, _progressBarlightning from _progressBar,
    /// and _txt from _txtBet. The "lightning" and "Shimer" ids are looked up under two different
    /// parents, which gives the two pairs of effect fields.
    /// </summary>
    protected override void InitializeComponents()
    {
        _gameProgress             = _sceneObject.FindById<ControlNode>("gameProgress");
        _btnExtraPick             = _sceneObject.FindById<ButtonNode>("btnExtraPick");
        _btnGoPlay                = _sceneObject.FindById<ButtonNode>("btnGoPlay");
        _btnActivate              = _sceneObject.FindById<ButtonNode>("btnActivate");
        _btnGoToBoard             = _sceneObject.FindById<ButtonNode>("btnGoToBoard");
        _counter                  = _sceneObject.FindById<ControlNode>("counter");
        _tooltipGettingMore       = _sceneObject.FindById<ControlNode>("tooltipGettingMore");
        _tooltip                  = _sceneObject.FindById<ControlNode>("tooltip");
        _tooltip_bet              = _sceneObject.FindById<ControlNode>("tooltip_bet");
        _tapToPlayContainer       = _sceneObject.FindById<ControlNode>("tapToPlayContainer");
        _griphix_placeholder      = _sceneObject.FindById<ControlNode>("griphix_placeholder");
        _itemCollect              = _sceneObject.FindById<ControlNode>("itemCollect");
        _progressUpdatedAnimation = _sceneObject.FindById<ControlNode>("progressUpdatedAnimation");
        _renderTargetIcon         = _sceneObject.FindById<RenderTargetNode>("RenderTargetIcon");
        _progressSound            = _sceneObject.FindById<ControlNode>("progressSound");
        _progressBar              = _gameProgress.FindById<ProgressBarNode>("ProgressBar");
        _lightning                = _gameProgress.FindById<ControlNode>("lightning");
        _shimer                   = _gameProgress.FindById<ControlNode>("Shimer");
        _itemProgression          = _gameProgress.FindById<ControlNode>("ItemProgression");
        _timer                    = _gameProgress.FindById<ControlNode>("timer");
        _btn_info                 = _gameProgress.FindById<ButtonNode>("btn_info");
        _logoContainer            = _btnGoToBoard.FindById<ColorCorrectionNode>("logoContainer");
        _pickNumber               = _counter.FindById<BitmapTextNode>("pickNumber");
        _progressTooltipMessage   = _tooltipGettingMore.FindById<SpriteNode>("progressTooltipMessage");
        _txtBet                   = _tooltip_bet.FindById<ContainerNode>("txtBet");
        _btn_tap                  = _tapToPlayContainer.FindById<ButtonNode>("btn_tap");
        _itemsHolder              = _griphix_placeholder.FindById<LinearLayoutGroupNode>("itemsHolder");
        _item_1                   = _itemCollect.FindById<TextureRendererNode>("item_1");
        _item_2                   = _itemCollect.FindById<TextureRendererNode>("item_2");
        _item_big                 = _progressUpdatedAnimation.FindById<TextureRendererNode>("item_big");
        _itemCollectitem_4        = _itemCollect.FindAllById<TextureRendererNode>("item_4");
        _itemCollectitem_7        = _itemCollect.FindAllById<TextureRendererNode>("item_7");
        _progressBarlightning     = _progressBar.FindById<ControlNode>("lightning");
        _progressBarShimer        = _progressBar.FindById<ControlNode>("Shimer");
        _txtDays                  = _timer.FindById<BitmapTextNode>("TxtDays");
        _txtHours                 = _timer.FindById<BitmapTextNode>("TxtHours");
        _txtMinutes               = _timer.FindById<BitmapTextNode>("TxtMinutes");
        _txtSeconds               = _timer.FindById<BitmapTextNode>("TxtSeconds");
        _txt                      = _txtBet.FindById<BitmapTextNode>("txt");

        base.InitializeComponents();
    }
}
