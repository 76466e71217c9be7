/*
 * Runs the top panel of an album-style collection screen from a scene object. InitializeComponents
 * finds each named node by id, working down from three layout groups and the cover node, and
 * stores it in a field. Most behaviour is state switching: small wrapper methods each send one
 * event string from the nested States class to one node's state machine. The public panel methods
 * combine these wrappers with text updates for the album, group, star converter and bingo views.
 * The capsule node _statesCapsule is shared by all of those views, so whichever method sends to it
 * last decides what the capsule shows.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.TopPanel;
using ZALVETIA.Common.UI.UserInterface.Hercules.BingoBoard.Enums;
using ZALVETIA.Common.UI.UserInterface.Odysseus;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.RomanRiddle.TopPanel;

/// <summary>
/// All node fields are protected, so a subclass can reach any resolved node, while only a few are
/// exposed through the interface properties below.
/// </summary>
[SceneResource("RomanRiddle/TopPanel/topPanel.object")]
public class RomanRiddleTopPanelUiControl : UiControl, IAlbumTopPanelUiControl, IDisposable, IAlbumDynamicBackgroundHolder
{
    /// <summary>
    /// CloseButtonClicked is raised by both the X button and the back-to-album button; see
    /// OnInitialize.
    /// </summary>
    public event Action CloseButtonClicked;
    public event Action InfoButtonClicked;
    public event Action MenuButtonClicked;
    public event Action StarConverterButtonClicked;

    /// <summary>
    /// These three layout groups are found directly on the scene object, as is the cover node, and
    /// nearly every other field is found beneath one of them.
    /// </summary>
    protected LinearLayoutGroupNode _bg;
    protected LinearLayoutGroupNode _centerButton;
    protected LinearLayoutGroupNode _rightSide;
    protected ControlNode _coverStates;
    protected ControlNode _topInfoTooltipHolder;
    protected ControlNode _counterStates;
    protected ControlNode _panelBgStates;
    protected BoundsLayoutElementNode _statesCapsuleContainer;
    protected ControlNode _closeStates;
    protected ControlNode _iBtnStates;
    protected ControlNode _menuStates;
    protected ControlNode _logoShowStates;
    /// <summary>
    /// Shows collected over total, written by SetTotalItemsCount.
    /// </summary>
    protected BitmapTextNode _itemsCounterMain;
    protected ControlNode _starConverterHolder;
    protected RenderStatesNode _base_R;
    protected RenderStatesNode _base_L;
    protected ControlNode _glowCapsulStates;
    protected ControlNode _borderCapsulStatesL;
    protected ControlNode _borderCapsulStatesR;
    protected ControlNode _capsulColor;
    protected ControlNode _centerBtnStates;
    protected ControlNode _closeButtonStates;
    protected ControlNode _buttonStatesContainer;
    protected ButtonNode _menuButton;
    protected ControlNode _holder;
    protected ControlNode _logoStatesContainer;
    protected ControlNode _goToAlbumStatesContainer;
    protected SpriteNode _btn_menu;
    protected SpriteNode _btn_close;
    /// <summary>
    /// The single state machine for every capsule mode: album text, group text, completed group,
    /// all groups completed, bingo line and bingo reward, and star converter.
    /// </summary>
    protected ControlNode _statesCapsule;
    protected ButtonNode _xBtn;
    protected ContainerNode _starShopHolder;
    protected ButtonNode _sparesTimer;
    protected ButtonNode _infoButton;
    protected ContainerNode _logoContainer;
    protected ContainerNode _groupNameContainer;
    protected ButtonNode _backToAlbumButton;
    protected ColorCorrectionNode _base_Rbtn_star_converter;
    protected ContainerNode _buttonStatesContainerbtn_star_converter;
    protected ContainerNode _capsuleTxt;
    protected ContainerNode _completeAllGroupsTxt;
    protected BitmapTextNode _starConverterTxt;
    protected ControlNode _badgeRewardStates;
    protected ControlNode _multiplierBadge;
    /// <summary>
    /// These receive the hours, minutes and seconds values formatted in StarConverterSparesTimeLeft
    /// and sit inside the spares timer button.
    /// </summary>
    protected BitmapTextNode _hh;
    protected BitmapTextNode _mm;
    protected BitmapTextNode _ss;
    protected ContainerNode _logoPlaceholder;
    protected MultilineBitmapTextNode _groupName;
    /// <summary>
    /// Inner node whose id capsuleTxt repeats inside the outer capsuleTxt node; it holds _text and
    /// _rewardBingoText.
    /// </summary>
    protected ContainerNode _capsuleTxtcapsuleTxt;
    protected MultilineBitmapTextNode _groupNameTxt;
    protected MultilineBitmapTextNode _groupNameTxtCompleted;
    protected BitmapTextNode _hoursTxt;
    protected BitmapTextNode _minutesTxt;
    protected BitmapTextNode _secondsTxt;
    protected MultilineBitmapTextNode _txt;
    protected BitmapTextNode _rewardTxt;
    protected BitmapTextNode _rewardLineText;
    protected BitmapTextNode _biggerRewardTxt;
    protected BitmapTextNode _multiplier;
    /// <summary>
    /// This field and _logoPlaceholderplaceholder are the inner nodes of a repeated logoPlaceholder
    /// and placeholder id pair; _placeholder is the outer placeholder.
    /// </summary>
    protected ContainerNode _logoPlaceholderlogoPlaceholder;
    protected ContainerNode _placeholder;
    protected MultilineBitmapTextNode _text;
    protected BitmapTextNode _rewardBingoText;
    protected ContainerNode _logoPlaceholderplaceholder;

    public Game ControlGame => Game;
    /// <summary>
    /// BackgroundNode, CoverNode and TooltipPlaceHolder hand out state nodes declared as
    /// ControlNode through the ContainerNode type the properties declare.
    /// </summary>
    public ContainerNode BackgroundNode => _panelBgStates;
    public ContainerNode CoverNode => _coverStates;
    public ContainerNode MenuPlaceholder => _holder;
    public ContainerNode StarShopButtonHolder => _starShopHolder;
    /// <summary>
    /// TooltipPlaceHolder returns the star converter holder under the panel background, not
    /// _topInfoTooltipHolder, which is exposed separately as AlbumInfoTooltipsHolder.
    /// </summary>
    public ContainerNode TooltipPlaceHolder => _starConverterHolder;

    /// <summary>
    /// The outer placeholder under logoPlaceholder, not the deeper one with the same id.
    /// </summary>
    public ContainerNode BackgroundPlaceHolder => _placeholder;
            
    /// <summary>
    /// Capsule with default or group only texts
    /// </summary>
    public MultilineBitmapTextNode DefaultCapsuleTextField => _text;
            
    /// <summary>
    /// Capsule with all group completed texts
    /// </summary>
    public MultilineBitmapTextNode CompletedCapsuleTextField => _txt;
    public ContainerNode AlbumInfoTooltipsHolder => _topInfoTooltipHolder;

    public int SparesCount { get; set; }
    public double StarConverterReward { get; set; }
    /// <summary>
    /// Write-only. The formatted value goes to _rewardTxt, which sits under the completed-groups
    /// text node rather than under the group capsule text node.
    /// </summary>
    public long Reward { set => _rewardTxt.TextRenderer.Text = value.ToCommaSeparatedString(); }
    /// <summary>
    /// Writes the group label in the logo area, which is separate from the capsule's _groupNameTxt.
    /// </summary>
    public string GroupName { set => _groupName.TextRenderer.Text = value; }
    /// <summary>
    /// True only while the spares button container is in spares_timer; FinishTimerOnSparesButton
    /// uses the same check.
    /// </summary>
    public bool IsInTimerState => _buttonStatesContainer.IsInState(States.SparesTimer);

    public RomanRiddleTopPanelUiControl(AbstractNode rootNode) : base(rootNode)
    {
    }

    /// <summary>
    /// Forwards button clicks to the panel events. Each handler uses ?.Invoke, so a click with no
    /// subscribers does nothing. The button fields must already be set by InitializeComponents, or
    /// subscribing throws on a null field.
    /// </summary>
    protected override void OnInitialize()
    {
        base.OnInitialize();

        _backToAlbumButton.Clicked += () => CloseButtonClicked?.Invoke();
        _xBtn.Clicked += () => CloseButtonClicked?.Invoke();
        _menuButton.Clicked += () => MenuButtonClicked?.Invoke();
        _infoButton.Clicked += () => InfoButtonClicked?.Invoke();
    }

    public void StartStarConverterIconAnimation()
    {
    }

    public void SetSparesTimerState()
    {
        // Only switches the container state; the timer digits are written separately by
        // StarConverterSparesTimeLeft.
        ButtonStatesContainer_SparesTimer();
    }

    public void StarConverterCapsuleAnimation()
    {
        // Sends the _anim event synchronously, whereas StarConverterCapsuleAnim below posts
        // stars_converter_capsule and returns a task.
        StatesCapsule_StarsConverterCapsuleAnim();
    }

    public void HideCoverState()
    {
        CoverStates_Hide();
    }

    /// <summary>
    /// Album view: the logo, the go-to-album container and the close button container switch to
    /// their album states together. PrepareGroupStateControls is the group-view counterpart.
    /// </summary>
    public void SetAlbumStateLogo()
    {
        LogoStatesContainer_AlbumLogo();
        GoToAlbumStatesContainer_OnAlbum();
        CloseButtonStates_OnAlbum();
    }

    /// <summary>
    /// True selects the all-groups-completed capsule and false the album capsule text. The
    /// group-level capsule states are set by SetGroupInfo and SetCompletedGroupInfo instead.
    /// </summary>
    public void UpdateCapsuleState(bool isCompleted)
    {
        if (isCompleted)
        {
            StatesCapsule_CapsuleCompleteAllGroup();
        }
        else
        {
            StatesCapsule_AlbumCapsuleTxt();
        }
    }

    /// <summary>
    /// Three cases, by the requested visibility and the counter's current state. Hiding while in
    /// show or showStaticCounter sends hide. Hiding from any other state sends empty. Showing sends
    /// show only when the counter is in neither showing state. Example: visible true while in
    /// showStaticCounter sends nothing.
    /// </summary>
    public void UpdateItemsCounter(bool visible)
    {
        // These literals equal States.Show and States.ShowStaticCounter and must stay in step with
        // them.
        if (!visible && (_counterStates.IsInState("show") || _counterStates.IsInState("showStaticCounter")))
        {
            CounterStates_Hide();
            return;
        }

        // Reached only when hiding from a state other than show or showStaticCounter.
        if (!visible)
        {
            CounterStates_Empty();
            return;
        }

        // Stops the show event from being sent again to a counter that is already showing.
        if (!_counterStates.IsInState("show") && !_counterStates.IsInState("showStaticCounter"))
        {
            CounterStates_Show();
        }
    }

    /// <summary>
    /// The info, menu and close containers are separate state machines, so each one gets its own
    /// show event.
    /// </summary>
    public void MakeTopPanelButtonsVisible()
    {
        IBtnStates_Show();
        MenuStates_Show();
        CloseStates_Show();
    }

    public void MakeLogoAndCapsuleVisible()
    {
        LogoShowStates_Show();
        CenterBtnStates_Show();
    }

    public Task ShowBgStateAndCounterAsync(bool withInitAnimation, CancellationToken cancellationToken)
    {
        return Task.CompletedTask;
    }

    public void SetStarBalanceInCapsule(int starBalance)
    {
        _starConverterTxt.TextRenderer.Text = starBalance.ToCommaSeparatedString();
    }

    /// <summary>
    /// Posts show and then shown to the cover, awaiting the first before posting the second, so
    /// shown is never posted ahead of show. The same token is passed to both posts.
    /// </summary>
    public async Task ShowCoverAsync(CancellationToken cancellationToken)
    {
        await _coverStates.PostStateMachineEventAsync(RomanRiddleTopPanelUiControl.States.Show, cancellationToken);
        await _coverStates.PostStateMachineEventAsync(RomanRiddleTopPanelUiControl.States.Shown, cancellationToken);
    }

    /// <summary>
    /// Unlike StarConverterCapsuleAnimation, this posts stars_converter_capsule rather than the
    /// _anim event, and lets the caller await it.
    /// </summary>
    public Task StarConverterCapsuleAnim(CancellationToken token)
    {
        return _statesCapsule.PostStateMachineEventAsync(States.StarsConverterCapsule, token);
    }

    /// <summary>
    /// Hours come from TotalHours truncated to an int, so durations over a day do not wrap: 1 day 2
    /// h 5 min 9 s gives 26, 05 and 09. D2 pads to at least two digits, so 100 hours or more prints
    /// three.
    /// </summary>
    public void StarConverterSparesTimeLeft(TimeSpan timeSpan)
    {
        _hh.TextRenderer.Text = $"{(int)timeSpan.TotalHours:D2}";
        _mm.TextRenderer.Text = $"{timeSpan.Minutes:D2}";
        _ss.TextRenderer.Text = $"{timeSpan.Seconds:D2}";
    }
            
    /// <summary>
    /// Set info to default capsule
    /// </summary>
    public void SetGroupInfo(string groupName, long groupReward)
    {
        // The capsule is switched to group text before its fields are filled. The reward goes
        // through the Reward setter into _rewardTxt.
        StatesCapsule_GroupCapsuleTxt();
        _groupNameTxt.TextRenderer.Text = groupName;
        Reward = groupReward;
    }
            
    /// <summary>
    /// Set info to completed group capsule
    /// </summary>
    public void SetCompletedGroupInfo(string groupName)
    {
        // Only the completed name field is written; any reward text is left as it was.
        StatesCapsule_GroupCapsuleComplete();
        _groupNameTxtCompleted.TextRenderer.Text = groupName;
    }

    public void SetGroupLogoInfo(string groupName)
    {
        GroupName = groupName;
    }

    /// <summary>
    /// Set X/Y items counter
    /// </summary>
    public void SetTotalItemsCount(int cardCount, int collectedCardCount)
    {
        // The arguments are total then collected, but the display is collected/total: cardCount 40
        // and collectedCardCount 12 show 12/40.
        _itemsCounterMain.TextRenderer.Text = $"{collectedCardCount}/{cardCount}";
    }

    public void ResetMenuButtonVisibility()
    {
    }

    public void ShowMultiplierBadgeValue(int rewardMultiplier)
    {
        // The value is written before the badge is switched on.
        _multiplier.TextRenderer.Text = rewardMultiplier.ToString();
        MultiplierBadge_On();
    }

    public void HideRewardBadge()
    {
        BadgeRewardStates_HideBadge();
    }

    public void ShowRewardBadge()
    {
        BadgeRewardStates_ShowBadge();
    }

    public void SetMultiplierBadgeState(bool badgeVisible)
    {
        if (badgeVisible)
        {
            MultiplierBadge_On();
            return;
        }

        MultiplierBadge_Off();
    }

    /// <summary>
    /// True sends spares and false sends spares_disable; this never selects the timer state.
    /// </summary>
    public void SetSparesButtonState(bool isEnabled)
    {
        if (isEnabled)
        {
            ButtonStatesContainer_Spares();
            return;
        }
        ButtonStatesContainer_SparesDisable();
    }
            
    public void FinishTimerOnSparesButton()
    {
        // Ends a running timer by returning to spares. If the container is in spares_disable or
        // info, nothing is sent, so a disabled or info button is not switched to spares.
        if (_buttonStatesContainer.IsInState(States.SparesTimer))
        {
            ButtonStatesContainer_Spares();
        }
    }

    public Task RunSparesJumpAnim(CancellationToken cancellationToken)
    {
        // Sends the jump event synchronously and returns an already completed task, so awaiting
        // this call does not wait for any animation.
        StatesCapsule_StarsConverterCapsuleJump();
        return Task.CompletedTask;
    }
    public void ShowBackgroundWithoutAnimation()
    {
        PanelBgStates_StaticShow();
    }

    public void ShowStarIconWithoutAnimation()
    {
    }

    public void ShowStarConverterLockAnimation()
    {
    }
            
    /// <summary>
    /// Show logo and close button when group view is shown
    /// </summary>
    public void PrepareGroupStateControls()
    {
        // Also selects the info button, which replaces any spares or timer state on the same
        // container.
        LogoStatesContainer_GroupLogo();
        GoToAlbumStatesContainer_OnGroup();
        CloseButtonStates_OnGroup();
        ButtonStatesContainer_Info();
    }
            
    /// <summary>
    /// Hide multiplier badge when star converter is shown
    /// </summary>
    public void PrepareStarConverterStateControls()
    {
        MultiplierBadge_Off();
    }
            
    /// <summary>
    /// Show star shop logo and clear star balance when star converter is shown
    /// </summary>
    public void PrepareIconsForStarConverter()
    {
        // Uses the same go-to-album and close states as the group view and differs in the logo.
        // The balance is reset through SetStarBalanceInCapsule, so zero gets the same formatting
        // as any other balance.
        LogoStatesContainer_StarShopLogo();
        GoToAlbumStatesContainer_OnGroup();
        CloseButtonStates_OnGroup();
        SetStarBalanceInCapsule(0);
        ButtonStatesContainer_Info();
        HideRewardBadge();
    }

    /// <summary>
    /// Both reward texts are written on every call, whatever the mode.
    /// </summary>
    public void SetBingoBoardState(long nextRewardAmount, long bingoReward, BingoTopPanelMode mode)
    {
        LogoStatesContainer_BingoLogo();
        ButtonStatesContainer_Info();

        _rewardBingoText.TextRenderer.Text = bingoReward.ToCommaSeparatedString();
        _rewardLineText.TextRenderer.Text = nextRewardAmount.ToCommaSeparatedString();
        // Common shows the line reward transition, LastTileLeft the bingo reward and BoardFinished
        // the completed bingo state. Any other mode value leaves the capsule in its previous
        // state.
        switch (mode)
        {
            case BingoTopPanelMode.Common:
                StatesCapsule_LineRewardTransitionStatic();
                break;
            case BingoTopPanelMode.LastTileLeft:
                StatesCapsule_BingoRewardStatic();
                break;
            case BingoTopPanelMode.BoardFinished:
                StatesCapsule_CompletedBingo();
                break;
        }
    }

    public async Task UpgradeTopPanelRewardAsync(long configNextBingoReward, CancellationToken cancellationToken)
    {
        // The capsule is put in lineRewardStatic before the digit animation on _rewardLineText
        // starts.
        StatesCapsule_LineRewardStatic();
        const int completeAnimDurationMs = 3000;
        // Builds an interval action that animates the line reward label's digits to
        // configNextBingoReward over 3000 ms.
        AbstractIntervalAction animationAction = _rewardLineText.GetAnimateTextLabelDigitActionV3(configNextBingoReward, completeAnimDurationMs);
        await this.StartActionAsync(animationAction, cancellationToken);
        // Sent only after the awaited action returns normally. If the await throws, this line is
        // skipped and the capsule stays in lineRewardStatic.
        StatesCapsule_LineRewardTransitionStatic();
    }
            
    /// <summary>
    /// Each wrapper from here on sends one event from States to one node's state machine through
    /// SendEvent, without awaiting. Names read as node, underscore, event. Several machines share
    /// event names such as show, init, default and up, so the field used decides which node
    /// receives the event.
    /// </summary>
    public void CounterStates_Empty()
    {
        _counterStates.StateMachine.SendEvent(States.Empty);
    }
    public void CounterStates_Show()
    {
        _counterStates.StateMachine.SendEvent(States.Show);
    }
    public void CounterStates_ShowStaticCounter()
    {
        _counterStates.StateMachine.SendEvent(States.ShowStaticCounter);
    }
    public void CounterStates_Hide()
    {
        _counterStates.StateMachine.SendEvent(States.Hide);
    }

    public void PanelBgStates_Init()
    {
        _panelBgStates.StateMachine.SendEvent(States.Init);
    }
    public void PanelBgStates_StaticShow()
    {
        _panelBgStates.StateMachine.SendEvent(States.StaticShow);
    }
    /// <summary>
    /// The glow, left border, right border and capsule colour nodes are four separate machines that
    /// each take default and blue, so a colour change has to be sent to each node it should affect.
    /// </summary>
    public void GlowCapsulStates_Default()
    {
        _glowCapsulStates.StateMachine.SendEvent(States.Default);
    }
    public void GlowCapsulStates_Blue()
    {
        _glowCapsulStates.StateMachine.SendEvent(States.Blue);
    }
    public void BorderCapsulStatesL_Default()
    {
        _borderCapsulStatesL.StateMachine.SendEvent(States.Default);
    }
    public void BorderCapsulStatesL_Blue()
    {
        _borderCapsulStatesL.StateMachine.SendEvent(States.Blue);
    }
    public void BorderCapsulStatesR_Default()
    {
        _borderCapsulStatesR.StateMachine.SendEvent(States.Default);
    }
    public void BorderCapsulStatesR_Blue()
    {
        _borderCapsulStatesR.StateMachine.SendEvent(States.Blue);
    }
    public void CapsulColor_Default()
    {
        _capsulColor.StateMachine.SendEvent(States.Default);
    }
    public void CapsulColor_Blue()
    {
        _capsulColor.StateMachine.SendEvent(States.Blue);
    }

    public void CenterBtnStates_Init()
    {
        _centerBtnStates.StateMachine.SendEvent(States.Init);
    }
    public void CenterBtnStates_Show()
    {
        _centerBtnStates.StateMachine.SendEvent(States.Show);
    }
    /// <summary>
    /// All StatesCapsule wrappers address the same machine, so each call replaces whatever capsule
    /// mode was set before.
    /// </summary>
    public void StatesCapsule_AlbumCapsuleTxt()
    {
        _statesCapsule.StateMachine.SendEvent(States.AlbumCapsuleTxt);
    }
    public void StatesCapsule_AlbumAminTxt()
    {
        _statesCapsule.StateMachine.SendEvent(States.AlbumAminTxt);
    }
    public void StatesCapsule_GroupCapsuleTxt()
    {
        _statesCapsule.StateMachine.SendEvent(States.GroupCapsuleTxt);
    }
    public void StatesCapsule_GroupCapsuleTxtAnim()
    {
        _statesCapsule.StateMachine.SendEvent(States.GroupCapsuleTxtAnim);
    }
    public void StatesCapsule_GroupCapsuleComplete()
    {
        _statesCapsule.StateMachine.SendEvent(States.GroupCapsuleComplete);
    }
    public void StatesCapsule_CapsuleCompleteAllGroup()
    {
        _statesCapsule.StateMachine.SendEvent(States.CapsuleCompleteAllGroup);
    }
    public void StatesCapsule_LineRewardShow()
    {
        _statesCapsule.StateMachine.SendEvent(States.LineRewardShow);
    }
    public void StatesCapsule_LineRewardTransitionStatic()
    {
        _statesCapsule.StateMachine.SendEvent(States.LineRewardTransitionStatic);
    }
    public void StatesCapsule_LineToBingo()
    {
        _statesCapsule.StateMachine.SendEvent(States.LineToBingo);
    }
    public void StatesCapsule_BingoToLine()
    {
        _statesCapsule.StateMachine.SendEvent(States.BingoToLine);
    }
    public void StatesCapsule_BingoRewardShow()
    {
        _statesCapsule.StateMachine.SendEvent(States.BingoRewardShow);
    }
    public void StatesCapsule_BingoRewardStatic()
    {
        _statesCapsule.StateMachine.SendEvent(States.BingoRewardStatic);
    }
    public void StatesCapsule_LineRewardStatic()
    {
        _statesCapsule.StateMachine.SendEvent(States.LineRewardStatic);
    }
    public void StatesCapsule_CompletedBingo()
    {
        _statesCapsule.StateMachine.SendEvent(States.CompletedBingo);
    }
    public void StatesCapsule_StarsConverterCapsule()
    {
        _statesCapsule.StateMachine.SendEvent(States.StarsConverterCapsule);
    }
    public void StatesCapsule_StarsConverterCapsuleAnim()
    {
        _statesCapsule.StateMachine.SendEvent(States.StarsConverterCapsuleAnim);
    }
    public void StatesCapsule_StarsConverterCapsuleJump()
    {
        _statesCapsule.StateMachine.SendEvent(States.StarsConverterCapsuleJump);
    }
    public void StatesCapsule_StarsConverterCapsuleTimer()
    {
        _statesCapsule.StateMachine.SendEvent(States.StarsConverterCapsuleTimer);
    }
    /// <summary>
    /// The reward badge and the multiplier badge are separate machines inside the capsule, so
    /// turning one off leaves the other as it was.
    /// </summary>
    public void BadgeRewardStates_HideBadge()
    {
        _badgeRewardStates.StateMachine.SendEvent(States.HideBadge);
    }
    public void BadgeRewardStates_ShowBadge()
    {
        _badgeRewardStates.StateMachine.SendEvent(States.ShowBadge);
    }
    public void MultiplierBadge_Off()
    {
        _multiplierBadge.StateMachine.SendEvent(States.Off);
    }
    public void MultiplierBadge_On()
    {
        _multiplierBadge.StateMachine.SendEvent(States.On);
    }

    public void CloseStates_Init()
    {
        _closeStates.StateMachine.SendEvent(States.Init);
    }
    public void CloseStates_Show()
    {
        _closeStates.StateMachine.SendEvent(States.Show);
    }
    public void CloseButtonStates_OnAlbum()
    {
        _closeButtonStates.StateMachine.SendEvent(States.OnAlbum);
    }
    public void CloseButtonStates_OnGroup()
    {
        _closeButtonStates.StateMachine.SendEvent(States.OnGroup);
    }
    /// <summary>
    /// The _Up wrappers send up to a button node's own state machine rather than to the states
    /// container that holds it.
    /// </summary>
    public void XBtn_Up()
    {
        _xBtn.StateMachine.SendEvent(States.Up);
    }

    public void IBtnStates_Init()
    {
        _iBtnStates.StateMachine.SendEvent(States.Init);
    }
    public void IBtnStates_Show()
    {
        _iBtnStates.StateMachine.SendEvent(States.Show);
    }
    /// <summary>
    /// The button container has four states reachable from here: spares, spares_disable,
    /// spares_timer and info. SetSparesButtonState, SetSparesTimerState, FinishTimerOnSparesButton
    /// and the Prepare methods all go through these.
    /// </summary>
    public void ButtonStatesContainer_Spares()
    {
        _buttonStatesContainer.StateMachine.SendEvent(States.Spares);
    }
    public void ButtonStatesContainer_SparesDisable()
    {
        _buttonStatesContainer.StateMachine.SendEvent(States.SparesDisable);
    }
    public void ButtonStatesContainer_SparesTimer()
    {
        _buttonStatesContainer.StateMachine.SendEvent(States.SparesTimer);
    }
    public void ButtonStatesContainer_Info()
    {
        _buttonStatesContainer.StateMachine.SendEvent(States.Info);
    }
    public void SparesTimer_Up()
    {
        _sparesTimer.StateMachine.SendEvent(States.Up);
    }
    public void InfoButton_Up()
    {
        _infoButton.StateMachine.SendEvent(States.Up);
    }

    public void MenuStates_Init()
    {
        _menuStates.StateMachine.SendEvent(States.Init);
    }
    public void MenuStates_Show()
    {
        _menuStates.StateMachine.SendEvent(States.Show);
    }
    public void MenuButton_Up()
    {
        _menuButton.StateMachine.SendEvent(States.Up);
    }

    public void LogoShowStates_Init()
    {
        _logoShowStates.StateMachine.SendEvent(States.Init);
    }
    public void LogoShowStates_Show()
    {
        _logoShowStates.StateMachine.SendEvent(States.Show);
    }
    /// <summary>
    /// One logo machine with album, group, star shop and bingo variants; each view method picks
    /// exactly one of them.
    /// </summary>
    public void LogoStatesContainer_AlbumLogo()
    {
        _logoStatesContainer.StateMachine.SendEvent(States.AlbumLogo);
    }
    public void LogoStatesContainer_GroupLogo()
    {
        _logoStatesContainer.StateMachine.SendEvent(States.GroupLogo);
    }
    public void LogoStatesContainer_StarShopLogo()
    {
        _logoStatesContainer.StateMachine.SendEvent(States.StarShopLogo);
    }
    public void LogoStatesContainer_BingoLogo()
    {
        _logoStatesContainer.StateMachine.SendEvent(States.BingoLogo);
    }
    /// <summary>
    /// The go-to-album container and the close button container each have on_album and on_group;
    /// the view methods switch both in the same call.
    /// </summary>
    public void GoToAlbumStatesContainer_OnAlbum()
    {
        _goToAlbumStatesContainer.StateMachine.SendEvent(States.OnAlbum);
    }
    public void GoToAlbumStatesContainer_OnGroup()
    {
        _goToAlbumStatesContainer.StateMachine.SendEvent(States.OnGroup);
    }
    public void BackToAlbumButton_Up()
    {
        _backToAlbumButton.StateMachine.SendEvent(States.Up);
    }

    /// <summary>
    /// ShowCoverAsync posts show and shown and awaits them; these wrappers send the same events
    /// without waiting.
    /// </summary>
    public void CoverStates_Init()
    {
        _coverStates.StateMachine.SendEvent(States.Init);
    }
    public void CoverStates_Show()
    {
        _coverStates.StateMachine.SendEvent(States.Show);
    }
    public void CoverStates_Shown()
    {
        _coverStates.StateMachine.SendEvent(States.Shown);
    }
    public void CoverStates_Hide()
    {
        _coverStates.StateMachine.SendEvent(States.Hide);
    }

    /// <summary>
    /// Resolves nodes from the top down. Each FindById searches inside a node found on an earlier
    /// line, so a parent's line must stay above its children's lines. base.InitializeComponents
    /// runs last, after every field is set.
    /// </summary>
    protected override void InitializeComponents()
    {
        _bg = _sceneObject.FindById<LinearLayoutGroupNode>("bg");
        _centerButton = _sceneObject.FindById<LinearLayoutGroupNode>("centerButton");
        _rightSide = _sceneObject.FindById<LinearLayoutGroupNode>("rightSide");
        _coverStates = _sceneObject.FindById<ControlNode>("coverStates");
        _topInfoTooltipHolder = _bg.FindById<ControlNode>("topInfoTooltipHolder");
        _counterStates = _bg.FindById<ControlNode>("counterStates");
        _panelBgStates = _bg.FindById<ControlNode>("panelBgStates");
        // The capsule chain runs from centerButton through statesCapsuleContainer and
        // centerBtnStates down to statesCapsule.
        _statesCapsuleContainer = _centerButton.FindById<BoundsLayoutElementNode>("statesCapsuleContainer");
        _closeStates = _rightSide.FindById<ControlNode>("closeStates");
        _iBtnStates = _rightSide.FindById<ControlNode>("iBtnStates");
        _menuStates = _rightSide.FindById<ControlNode>("menuStates");
        _logoShowStates = _rightSide.FindById<ControlNode>("logoShowStates");
        _itemsCounterMain = _counterStates.FindById<BitmapTextNode>("itemsCounterMain");
        _starConverterHolder = _panelBgStates.FindById<ControlNode>("starConverterHolder");
        _base_R = _panelBgStates.FindById<RenderStatesNode>("base_R");
        _base_L = _panelBgStates.FindById<RenderStatesNode>("base_L");
        _glowCapsulStates = _panelBgStates.FindById<ControlNode>("glowCapsulStates");
        _borderCapsulStatesL = _panelBgStates.FindById<ControlNode>("borderCapsulStatesL");
        _borderCapsulStatesR = _panelBgStates.FindById<ControlNode>("borderCapsulStatesR");
        _capsulColor = _panelBgStates.FindById<ControlNode>("capsulColor");
        _centerBtnStates = _statesCapsuleContainer.FindById<ControlNode>("centerBtnStates");
        _closeButtonStates = _closeStates.FindById<ControlNode>("closeButtonStates");
        // The buttons container sits under iBtnStates, and the star shop holder, the spares timer
        // and the info button are all found inside it.
        _buttonStatesContainer = _iBtnStates.FindById<ControlNode>("buttonStatesContainer");
        _menuButton = _menuStates.FindById<ButtonNode>("menuButton");
        _holder = _menuStates.FindById<ControlNode>("holder");
        _logoStatesContainer = _logoShowStates.FindById<ControlNode>("logoStatesContainer");
        _goToAlbumStatesContainer = _logoShowStates.FindById<ControlNode>("goToAlbumStatesContainer");
        _btn_menu = _base_R.FindById<SpriteNode>("btn_menu");
        _btn_close = _base_R.FindById<SpriteNode>("btn_close");
        _statesCapsule = _centerBtnStates.FindById<ControlNode>("statesCapsule");
        _xBtn = _closeButtonStates.FindById<ButtonNode>("xBtn");
        _starShopHolder = _buttonStatesContainer.FindById<ContainerNode>("starShopHolder");
        _sparesTimer = _buttonStatesContainer.FindById<ButtonNode>("sparesTimer");
        _infoButton = _buttonStatesContainer.FindById<ButtonNode>("infoButton");
        _logoContainer = _logoStatesContainer.FindById<ContainerNode>("logoContainer");
        _groupNameContainer = _logoStatesContainer.FindById<ContainerNode>("GroupNameContainer");
        _backToAlbumButton = _goToAlbumStatesContainer.FindById<ButtonNode>("backToAlbumButton");
        // btn_star_converter exists under both base_R and buttonStatesContainer with different
        // node types; the parent searched decides which one is returned.
        _base_Rbtn_star_converter = _base_R.FindById<ColorCorrectionNode>("btn_star_converter");
        _buttonStatesContainerbtn_star_converter = _buttonStatesContainer.FindById<ContainerNode>("btn_star_converter");
        _capsuleTxt = _statesCapsule.FindById<ContainerNode>("capsuleTxt");
        _completeAllGroupsTxt = _statesCapsule.FindById<ContainerNode>("completeAllGroupsTxt");
        _starConverterTxt = _statesCapsule.FindById<BitmapTextNode>("starConverterTxt");
        _badgeRewardStates = _statesCapsule.FindById<ControlNode>("badgeRewardStates");
        _multiplierBadge = _statesCapsule.FindById<ControlNode>("multiplierBadge");
        // The timer digits are looked up inside the sparesTimer button, not inside the capsule's
        // own hoursTxt, minutesTxt and secondsTxt nodes found below.
        _hh = _sparesTimer.FindById<BitmapTextNode>("hh");
        _mm = _sparesTimer.FindById<BitmapTextNode>("mm");
        _ss = _sparesTimer.FindById<BitmapTextNode>("ss");
        _logoPlaceholder = _logoContainer.FindById<ContainerNode>("logoPlaceholder");
        _groupName = _groupNameContainer.FindById<MultilineBitmapTextNode>("GroupName");
        // Searching the outer capsuleTxt for the same id yields the inner node used next for _text
        // and _rewardBingoText.
        _capsuleTxtcapsuleTxt = _capsuleTxt.FindById<ContainerNode>("capsuleTxt");
        _groupNameTxt = _capsuleTxt.FindById<MultilineBitmapTextNode>("groupNameTxt");
        _groupNameTxtCompleted = _capsuleTxt.FindById<MultilineBitmapTextNode>("groupNameTxtCompleted");
        _hoursTxt = _capsuleTxt.FindById<BitmapTextNode>("hoursTxt");
        _minutesTxt = _capsuleTxt.FindById<BitmapTextNode>("minutesTxt");
        _secondsTxt = _capsuleTxt.FindById<BitmapTextNode>("secondsTxt");
        _txt = _completeAllGroupsTxt.FindById<MultilineBitmapTextNode>("txt");
        // Both the completed-groups reward and the bingo line reward are found under
        // completeAllGroupsTxt.
        _rewardTxt = _completeAllGroupsTxt.FindById<BitmapTextNode>("rewardTxt");
        _rewardLineText = _completeAllGroupsTxt.FindById<BitmapTextNode>("rewardLineText");
        _biggerRewardTxt = _badgeRewardStates.FindById<BitmapTextNode>("biggerRewardTxt");
        _multiplier = _multiplierBadge.FindById<BitmapTextNode>("multiplier");
        // logoPlaceholder and placeholder repeat one level down; _placeholder on the next line is
        // the outer placeholder.
        _logoPlaceholderlogoPlaceholder = _logoPlaceholder.FindById<ContainerNode>("logoPlaceholder");
        _placeholder = _logoPlaceholder.FindById<ContainerNode>("placeholder");
        _text = _capsuleTxtcapsuleTxt.FindById<MultilineBitmapTextNode>("text");
        _rewardBingoText = _capsuleTxtcapsuleTxt.FindById<BitmapTextNode>("rewardBingoText");
        _logoPlaceholderplaceholder = _logoPlaceholderlogoPlaceholder.FindById<ContainerNode>("placeholder");
        base.InitializeComponents();
    }

    /// <summary>
    /// Generated state IDs
    /// </summary>
    public static class States
    {
        /// <summary>
        /// Each string is passed unchanged to SendEvent, PostStateMachineEventAsync or IsInState,
        /// so editing a value changes the event or state addressed by every wrapper that uses it.
        /// </summary>
        public const string Empty = "empty";
        public const string Show = "show";
        public const string ShowStaticCounter = "showStaticCounter";
        public const string Hide = "hide";
        public const string Init = "init";
        public const string StaticShow = "staticShow";
        public const string Default = "default";
        public const string Blue = "blue";
        public const string AlbumCapsuleTxt = "album_capsule_txt";
        public const string AlbumAminTxt = "album_amin_txt";
        public const string GroupCapsuleTxt = "group_capsule_txt";
        public const string GroupCapsuleTxtAnim = "group_capsule_txt_anim";
        public const string GroupCapsuleComplete = "group_capsule_complete";
        public const string CapsuleCompleteAllGroup = "capsule_complete_all_group";
        /// <summary>
        /// Values mix camelCase and snake_case and are used exactly as written, so the spelling of
        /// each one matters.
        /// </summary>
        public const string LineRewardShow = "lineRewardShow";
        public const string LineRewardTransitionStatic = "lineRewardTransitionStatic";
        public const string LineToBingo = "lineToBingo";
        public const string BingoToLine = "bingoToLine";
        public const string BingoRewardShow = "bingoRewardShow";
        public const string BingoRewardStatic = "bingoRewardStatic";
        public const string LineRewardStatic = "lineRewardStatic";
        public const string CompletedBingo = "completedBingo";
        public const string StarsConverterCapsule = "stars_converter_capsule";
        public const string StarsConverterCapsuleAnim = "stars_converter_capsule_anim";
        public const string StarsConverterCapsuleJump = "stars_converter_capsule_jump";
        public const string StarsConverterCapsuleTimer = "stars_converter_capsule_timer";
        public const string HideBadge = "hideBadge";
        public const string ShowBadge = "showBadge";
        public const string Off = "off";
        public const string On = "on";
        public const string OnAlbum = "on_album";
        public const string OnGroup = "on_group";
        /// <summary>
        /// Up is the only event sent to ButtonNode machines directly, through the _Up wrappers.
        /// </summary>
        public const string Up = "up";
        public const string Spares = "spares";
        public const string SparesDisable = "spares_disable";
        public const string SparesTimer = "spares_timer";
        public const string Info = "info";
        public const string AlbumLogo = "albumLogo";
        public const string GroupLogo = "groupLogo";
        public const string StarShopLogo = "starShopLogo";
        public const string BingoLogo = "bingoLogo";
        /// <summary>
        /// Used only on the cover, after Show, by ShowCoverAsync and CoverStates_Shown.
        /// </summary>
        public const string Shown = "shown";
    }
}
