/*
 * Builds a top panel from a scene object and drives its look entirely through named child nodes.
 * InitializeComponents resolves those nodes by id, each one searched inside a parent found just
 * before it. OnInitialize turns button clicks into the public events. Every other method either
 * writes text into a found node or sends a string event to one node's state machine. The Prepare
 * and Set methods bundle several of those sends to switch the panel between album, group and star
 * converter layouts. No field may be used before InitializeComponents has assigned it, and
 * OnInitialize reads five of the buttons, so the lookups must have run first.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.TopPanel;
using Monosyne.Utils;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.Odysseus.TopPanel
{
    /// <summary>
    /// The attribute carries the path of the scene object associated with this control.
    /// </summary>
    [SceneResource("Odysseus/TopPanel/topPanel.object")]
    public class OdysseusTopPanelUiControl : UiControl, IAlbumTopPanelUiControl
    {
        /// <summary>
        /// These are the event names the node state machines accept. Only FinishTimerOnSparesButton
        /// reads one of these constants. Every other method passes its own string literal, so
        /// renaming an event means editing both the constant and the literal.
        /// </summary>
        public static class States
        {
            public const string Init = "init";
            public const string StaticShow = "staticShow";
            public const string Show = "show";
            public const string ShowStatic = "showStatic";
            public const string Hide = "hide";
            public const string AlbumCapsuleTxt = "album_capsule_txt";
            public const string AlbumAminTxt = "album_amin_txt";
            public const string GroupCapsuleTxt = "group_capsule_txt";
            public const string GroupCapsuleTxtAnim = "group_capsule_txt_anim";
            public const string GroupCapsuleComplete = "group_capsule_complete";
            public const string PathCapsuleTxt = "path_capsule_txt";
            public const string PathAminCardTxt = "path_aminCard_txt";
            public const string PathAminChestTxt = "path_aminChest_txt";
            public const string StarsConverterCapsule = "stars_converter_capsule";
            public const string StarsConverterCapsuleAnim = "stars_converter_capsule_anim";
            public const string StarsConverterCapsuleJump = "stars_converter_capsule_jump";
            public const string StarsConverterCapsuleTimer = "stars_converter_capsule_timer";
            public const string CapsuleCompleteAllGroup = "capsule_complete_all_group";
            public const string CapsuleCompletePath = "capsule_complete_path";
            public const string HideBadge = "hideBadge";
            public const string ShowBadge = "showBadge";
            public const string Off = "off";
            public const string On = "on";
            public const string OnAlbum = "on_album";
            public const string OnGroup = "on_group";
            public const string Up = "up";
            public const string Info = "info";
            public const string Spares = "spares";
            public const string SparesTimer = "spares_timer";
            public const string SparesDisable = "spares_disable";
            public const string Static = "static";
            public const string Anim = "anim";
            public const string UnlockKingdom = "unlockKingdom";
            public const string LockKingdom = "lockKingdom";
            public const string LockKingdomAnim = "lockKingdomAnim";
            public const string Convert = "convert";
            public const string AlbumLogo = "albumLogo";
            public const string GroupLogo = "groupLogo";
            public const string PathLogo = "pathLogo";
            public const string Shown = "shown";
        }

        /// <summary>
        /// The node references below start null and are filled only by InitializeComponents. Their
        /// declaration order follows the depth of the scene tree: layout groups first, then their
        /// children, then nested text nodes.
        /// </summary>
        protected LinearLayoutGroupNode _bg;
        protected LinearLayoutGroupNode _centerButton;
        protected LinearLayoutGroupNode _rightSide;
        protected ControlNode _coverStates;
        protected ControlNode _topInfoTooltipHolder;
        protected ControlNode _panelBgStates;
        protected BoundsLayoutElementNode _statesCapsuleContainer;
        protected ControlNode _closeButtonStates;
        protected ControlNode _buttonStatesContainer;
        protected ButtonNode _menuButton;
        protected ControlNode _holder;
        protected ControlNode _logoStatesContainer;
        protected ControlNode _goToAlbumStatesContainer;
        protected BitmapTextNode _itemsCounterMain;
        protected ControlNode _starConverterHolder;
        protected ControlNode _centerBtnStates;
        protected ButtonNode _xBtn;
        protected ButtonNode _infoButton;
        protected ButtonNode _sparesButton;
        protected ButtonNode _sparesTimer;
        protected ControlNode _lockStates;
        protected ControlNode _convertIndications;
        protected ContainerNode _logoContainer;
        protected ContainerNode _groupNameContainer;
        protected ButtonNode _backToAlbumButton;
        protected ControlNode _statesCapsule;
        protected ControlNode _starsIconAnim;
        protected BitmapTextNode _sparesCount;
        /// <summary>
        /// Together with _mm and _ss, this holds the digits inside the sparesTimer button.
        /// StarConverterSparesTimeLeft overwrites all three on each call.
        /// </summary>
        protected BitmapTextNode _hh;
        protected BitmapTextNode _mm;
        protected BitmapTextNode _ss;
        protected ContainerNode _logo;
        protected MultilineBitmapTextNode _groupName;
        protected ContainerNode _capsuleTxt;
        protected BitmapTextNode _rewardTxt;
        protected BitmapTextNode _yourNextRewardPath;
        protected BitmapTextNode _rewardPathTxt;
        protected ContainerNode _completeAllGroupsTxt;
        protected ControlNode _badgeRewardStates;
        protected ControlNode _multiplierBadge;
        protected ContainerNode _logoPlaceholder;
        /// <summary>
        /// This is a second node with id capsuleTxt, found inside the first one (_capsuleTxt). It
        /// is the parent of the _text field behind DefaultCapsuleTextField.
        /// </summary>
        protected ContainerNode _capsuleTxtcapsuleTxt;
        protected BitmapTextNode _groupNameTxt;
        protected BitmapTextNode _groupNameTxtCompleted;
        protected BitmapTextNode _hoursTxt;
        protected BitmapTextNode _minutesTxt;
        protected BitmapTextNode _secondsTxt;
        protected BitmapTextNode _starConverterTxt;
        protected MultilineBitmapTextNode _txt;
        protected BitmapTextNode _biggerRewardTxt;
        protected BitmapTextNode _multiplier;
        protected ContainerNode _placeholder;
        protected MultilineBitmapTextNode _text;

        /// <summary>
        /// These events are raised only from the button handlers attached in OnInitialize. Because
        /// each raise uses ?.Invoke, a click with no subscriber does nothing.
        /// </summary>
        public event Action CloseButtonClicked;
        public event Action InfoButtonClicked;
        public event Action MenuButtonClicked;
        public event Action StarConverterButtonClicked;

        /// <summary>
        /// These properties expose inner nodes so outside code can attach its own content. The
        /// property names do not match the ids: TooltipPlaceHolder returns the starConverterHolder
        /// node inside panelBgStates, and BackgroundPlaceHolder returns the placeholder node nested
        /// under logo/logoPlaceholder.
        /// </summary>
        public Game ControlGame => Game;
        public ContainerNode BackgroundNode => _panelBgStates;
        public ContainerNode CoverNode => _coverStates;
        public ContainerNode MenuPlaceholder => _holder;
        public ContainerNode TooltipPlaceHolder => _starConverterHolder;
        public ContainerNode BackgroundPlaceHolder => _placeholder;
        public MultilineBitmapTextNode DefaultCapsuleTextField => _text;
        public MultilineBitmapTextNode CompletedCapsuleTextField => _txt;
        public ContainerNode AlbumInfoTooltipsHolder => _topInfoTooltipHolder;

        /// <summary>
        /// This method and the four after it each forward to a single state send defined further
        /// down. They let callers work through the interface names instead of the node names.
        /// </summary>
        public void StartStarConverterIconAnimation()
        {
            StarsIconAnim_Anim();
        }

        public void SetSparesTimerState()
        {
            ButtonStatesContainer_SparesTimer();
        }

        public void StarConverterCapsuleAnimation()
        {
            StatesCapsule_StarsConverterCapsuleAnim();
        }

        public void HideItemsCounter()
        {
            PanelBgStates_Hide();
        }

        public void HideCoverState()
        {
            CoverStates_Hide();
        }

        /// <summary>
        /// Construction only hands the root node to the base class. Node lookups happen later, in
        /// InitializeComponents.
        /// </summary>
        public OdysseusTopPanelUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// The base class runs first. Each handler is a lambda that reads the event field at click
        /// time, so subscribers added after initialization are still called. Every run of this
        /// method adds another handler to each button, so running it twice raises each event twice
        /// per click.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Both the back-to-album button and the x button raise CloseButtonClicked, so a
            // subscriber cannot tell which of the two was pressed.
            _backToAlbumButton.Clicked += () => { CloseButtonClicked?.Invoke(); };
            _xBtn.Clicked += () => { CloseButtonClicked?.Invoke(); };
            _menuButton.Clicked += () => { MenuButtonClicked?.Invoke(); };
            _infoButton.Clicked += () => { InfoButtonClicked?.Invoke(); };
            _sparesButton.Clicked += () => { StarConverterButtonClicked?.Invoke(); };
        }

        /// <summary>
        /// Three separate state machines switch to their album variants: the logo, the go-to-album
        /// container and the close button. The capsule and button-state machines are left
        /// untouched.
        /// </summary>
        public void SetAlbumStateLogo()
        {
            LogoStatesContainer_AlbumLogo();
            GoToAlbumStatesContainer_OnAlbum();
            CloseButtonStates_OnAlbum();
        }

        /// <summary>
        /// A true value shows the all-groups-complete capsule and a false value shows the album
        /// capsule text. Group and path capsule states are never chosen here.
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
        /// With animation, the "show" event goes through PostStateMachineEventAsync and is awaited
        /// with the token. Without animation, "showStatic" is sent synchronously and the method
        /// returns a task that has already finished. "showStatic" is a different event from
        /// "staticShow", which ShowBackgroundWithoutAnimation sends.
        /// </summary>
        public async Task ShowBgStateAndCounterAsync(bool withInitAnimation, CancellationToken cancellationToken)
        {
            if (withInitAnimation)
            {
                await _panelBgStates.PostStateMachineEventAsync("show", cancellationToken);
            }
            else
            {
                PanelBgStates_ShowStatic();
            }
        }

        /// <summary>
        /// This writes only the formatted number. It does not change the capsule state, so the text
        /// is visible only while the capsule is in a state that shows completeAllGroupsTxt, where
        /// starConverterTxt lives.
        /// </summary>
        public void SetStarBalanceInCapsule(int starBalance)
        {
            _starConverterTxt.TextRenderer.Text = starBalance.ToCommaSeparatedString();
        }

        /// <summary>
        /// The two cover events are posted in sequence, and "shown" is posted only after the task
        /// for "show" has finished.
        /// </summary>
        public async Task ShowCoverAsync(CancellationToken cancellationToken)
        {
            await _coverStates.PostStateMachineEventAsync("show", cancellationToken);
            await _coverStates.PostStateMachineEventAsync("shown", cancellationToken);
        }

        /// <summary>
        /// This posts the plain stars_converter_capsule event, not the _anim variant, and returns
        /// the posting task without awaiting it, so the caller decides whether to wait.
        /// </summary>
        public Task StarConverterCapsuleAnim(CancellationToken token)
        {
            return _statesCapsule.PostStateMachineEventAsync("stars_converter_capsule", token);
        }

        /// <summary>
        /// This property is write-only. Each assignment replaces the sparesCount text inside the
        /// spares button with the formatted value.
        /// </summary>
        public int SparesCount
        {
            set => _sparesCount.TextRenderer.Text = value.ToCommaSeparatedString();
        }

        public double StarConverterReward { get; set; }

        /// <summary>
        /// This is write-only and shares the rewardTxt node in the capsule. SetGroupInfo also
        /// writes through it, so whichever call comes last decides the shown reward.
        /// </summary>
        public long Reward
        {
            set => _rewardTxt.TextRenderer.Text = value.ToCommaSeparatedString();
        }

        /// <summary>
        /// This writes the GroupName node in the logo area. That node is separate from groupNameTxt
        /// and groupNameTxtCompleted, which sit in the capsule.
        /// </summary>
        public string GroupName
        {
            set => _groupName.TextRenderer.Text = value;
        }

        /// <summary>
        /// The check uses the literal "spares_timer", which equals States.SparesTimer. It is true
        /// only while the button container is in that exact state.
        /// </summary>
        public bool IsInTimerState => _buttonStatesContainer.IsInState("spares_timer");

        /// <summary>
        /// Hours come from TotalHours cast to int, so they do not wrap at a day, while minutes and
        /// seconds are the component values. For example, 1 day 2 h 5 min 9 s gives TotalHours
        /// 26.08, shown as "26", "05", "09". Any hour count of 100 or more shows three digits.
        /// </summary>
        public void StarConverterSparesTimeLeft(TimeSpan timeSpan)
        {
            _hh.TextRenderer.Text = $"{(int) timeSpan.TotalHours:D2}";
            _mm.TextRenderer.Text = $"{timeSpan.Minutes:D2}";
            _ss.TextRenderer.Text = $"{timeSpan.Seconds:D2}";
        }

        /// <summary>
        /// The capsule switches to group text before the name and reward are written. The reward
        /// goes through the Reward setter into rewardTxt.
        /// </summary>
        public void SetGroupInfo(string groupName, long groupReward)
        {
            StatesCapsule_GroupCapsuleTxt();
            _groupNameTxt.TextRenderer.Text = groupName;
            Reward = groupReward;
        }

        /// <summary>
        /// Only the completed-name node is written. The reward text keeps whatever value it had
        /// before.
        /// </summary>
        public void SetCompletedGroupInfo(string groupName)
        {
            StatesCapsule_GroupCapsuleComplete();
            _groupNameTxtCompleted.TextRenderer.Text = groupName;
        }

        public void SetGroupLogoInfo(string groupName)
        {
            GroupName = groupName;
        }

        /// <summary>
        /// The numbers are shown as collected over total, so (cardCount 40, collectedCardCount 12)
        /// displays "12/40". Note that the parameter order is the reverse of the display order.
        /// </summary>
        public void SetTotalItemsCount(int cardCount, int collectedCardCount)
        {
            _itemsCounterMain.TextRenderer.Text = $"{collectedCardCount}/{cardCount}";
        }

        public void ResetMenuButtonVisibility()
        {
        }

        /// <summary>
        /// The multiplier uses plain ToString with no separators, so 3 displays "3". The text is
        /// written before the badge is turned on, so it is already set when the badge becomes
        /// visible.
        /// </summary>
        public void ShowMultiplierBadgeValue(int rewardMultiplier)
        {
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

        /// <summary>
        /// Visibility maps directly to the multiplierBadge "on" and "off" events. The value text is
        /// not touched.
        /// </summary>
        public void SetMultiplierBadgeState(bool badgeVisible)
        {
            if (badgeVisible)
            {
                MultiplierBadge_On();
            }
            else
            {
                MultiplierBadge_Off();
            }
        }

        /// <summary>
        /// An enabled button goes to "spares" and a disabled one goes to "spares_disable". Calling
        /// this while a timer is shown replaces the timer state either way.
        /// </summary>
        public void SetSparesButtonState(bool isEnabled)
        {
            if (isEnabled)
            {
                ButtonStatesContainer_Spares();
            }
            else
            {
                ButtonStatesContainer_SparesDisable();
            }
        }

        /// <summary>
        /// This only acts when the container is in the timer state. Any other state, including info
        /// or spares_disable, is left as it is.
        /// </summary>
        public void FinishTimerOnSparesButton()
        {
            if (_buttonStatesContainer.IsInState(States.SparesTimer))
            {
                ButtonStatesContainer_Spares();
            }
        }

        /// <summary>
        /// The jump event is sent synchronously, and the token is not used. The returned task is
        /// already complete, so awaiting it does not wait for the jump animation.
        /// </summary>
        public Task RunSparesJumpAnim(CancellationToken cancellationToken)
        {
            StatesCapsule_StarsConverterCapsuleJump();
            return Task.CompletedTask;
        }

        public void ShowBackgroundWithoutAnimation()
        {
            PanelBgStates_StaticShow();
        }

        public void ShowStarIconWithoutAnimation()
        {
            StarsIconAnim_Static();
        }

        /// <summary>
        /// Passing true sends unlockKingdom and passing false sends lockKingdom. The animated lock
        /// is a separate call, ShowStarConverterLockAnimation.
        /// </summary>
        public void UpdateStarConverterLock(bool isStarConverterOpened)
        {
            if (isStarConverterOpened)
            {
                LockStates_UnlockKingdom();
            }
            else
            {
                LockStates_LockKingdom();
            }
        }

        public void ShowStarConverterLockAnimation()
        {
            LockStates_LockKingdomAnim();
        }
        /// <summary>
        /// Logo, back button and close button switch to their group variants, the right-side
        /// container shows the info button, and the star converter is always unlocked here,
        /// whatever its earlier lock state.
        /// </summary>
        public void PrepareGroupStateControls()
        {
            LogoStatesContainer_GroupLogo();
            GoToAlbumStatesContainer_OnGroup();
            CloseButtonStates_OnGroup();
            ButtonStatesContainer_Info();
            UpdateStarConverterLock(true);
        }

        /// <summary>
        /// The multiplier badge and the panel background with its item counter are hidden, and the
        /// lock is set to unlocked. Logo and button states are left to
        /// PrepareIconsForStarConverter.
        /// </summary>
        public void PrepareStarConverterStateControls()
        {
            MultiplierBadge_Off();
            PanelBgStates_Hide();
            UpdateStarConverterLock(true);
        }

        /// <summary>
        /// This uses the path logo but the group variants for the back and close buttons. It resets
        /// the shown star balance to 0 and hides the reward badge, so a caller must set the real
        /// balance after this.
        /// </summary>
        public void PrepareIconsForStarConverter()
        {
            LogoStatesContainer_PathLogo();
            GoToAlbumStatesContainer_OnGroup();
            CloseButtonStates_OnGroup();
            SetStarBalanceInCapsule(0);
            ButtonStatesContainer_Info();
            HideRewardBadge();
        }

        /// <summary>
        /// This and HideTopPanel change only visibility. No state machine is touched, so the panel
        /// reappears in the states it had before.
        /// </summary>
        public void ShowTopPanel()
        {
            Visible = true;
        }

        public void HideTopPanel()
        {
            Visible = false;
        }

        public void ShowConvertBadge()
        {
            ConvertIndications_Convert();
        }

        public void HideConvertBadge()
        {
            ConvertIndications_Hide();
        }

        /// <summary>
        /// From here on, each method sends one event synchronously through StateMachine.SendEvent
        /// and returns at once, unlike the awaited PostStateMachineEventAsync calls above. Each
        /// name is the node name joined to the event name.
        /// </summary>
        public void PanelBgStates_Init()
        {
            _panelBgStates.StateMachine.SendEvent("init");
        }

        public void PanelBgStates_StaticShow()
        {
            _panelBgStates.StateMachine.SendEvent("staticShow");
        }

        public void PanelBgStates_Show()
        {
            _panelBgStates.StateMachine.SendEvent("show");
        }

        public void PanelBgStates_ShowStatic()
        {
            _panelBgStates.StateMachine.SendEvent("showStatic");
        }

        /// <summary>
        /// HideItemsCounter and PrepareStarConverterStateControls both use this, so hiding the
        /// counter hides the whole panel background node that contains it.
        /// </summary>
        public void PanelBgStates_Hide()
        {
            _panelBgStates.StateMachine.SendEvent("hide");
        }

        /// <summary>
        /// The capsule methods below all target the same statesCapsule machine, so each call
        /// replaces the previous capsule state.
        /// </summary>
        public void StatesCapsule_AlbumCapsuleTxt()
        {
            _statesCapsule.StateMachine.SendEvent("album_capsule_txt");
        }

        public void StatesCapsule_AlbumAminTxt()
        {
            _statesCapsule.StateMachine.SendEvent("album_amin_txt");
        }

        public void StatesCapsule_GroupCapsuleTxt()
        {
            _statesCapsule.StateMachine.SendEvent("group_capsule_txt");
        }

        public void StatesCapsule_GroupCapsuleTxtAnim()
        {
            _statesCapsule.StateMachine.SendEvent("group_capsule_txt_anim");
        }

        public void StatesCapsule_GroupCapsuleComplete()
        {
            _statesCapsule.StateMachine.SendEvent("group_capsule_complete");
        }

        public void StatesCapsule_PathCapsuleTxt()
        {
            _statesCapsule.StateMachine.SendEvent("path_capsule_txt");
        }

        public void StatesCapsule_PathAminCardTxt()
        {
            _statesCapsule.StateMachine.SendEvent("path_aminCard_txt");
        }

        public void StatesCapsule_PathAminChestTxt()
        {
            _statesCapsule.StateMachine.SendEvent("path_aminChest_txt");
        }

        public void StatesCapsule_StarsConverterCapsule()
        {
            _statesCapsule.StateMachine.SendEvent("stars_converter_capsule");
        }

        public void StatesCapsule_StarsConverterCapsuleAnim()
        {
            _statesCapsule.StateMachine.SendEvent("stars_converter_capsule_anim");
        }

        public void StatesCapsule_StarsConverterCapsuleJump()
        {
            _statesCapsule.StateMachine.SendEvent("stars_converter_capsule_jump");
        }

        public void StatesCapsule_StarsConverterCapsuleTimer()
        {
            _statesCapsule.StateMachine.SendEvent("stars_converter_capsule_timer");
        }

        public void StatesCapsule_CapsuleCompleteAllGroup()
        {
            _statesCapsule.StateMachine.SendEvent("capsule_complete_all_group");
        }

        public void StatesCapsule_CapsuleCompletePath()
        {
            _statesCapsule.StateMachine.SendEvent("capsule_complete_path");
        }

        /// <summary>
        /// The two badge methods drive badgeRewardStates, which contains biggerRewardTxt. This
        /// machine is separate from the multiplierBadge machine below.
        /// </summary>
        public void BadgeRewardStates_HideBadge()
        {
            _badgeRewardStates.StateMachine.SendEvent("hideBadge");
        }

        public void BadgeRewardStates_ShowBadge()
        {
            _badgeRewardStates.StateMachine.SendEvent("showBadge");
        }

        public void MultiplierBadge_Off()
        {
            _multiplierBadge.StateMachine.SendEvent("off");
        }

        public void MultiplierBadge_On()
        {
            _multiplierBadge.StateMachine.SendEvent("on");
        }

        public void CloseButtonStates_OnAlbum()
        {
            _closeButtonStates.StateMachine.SendEvent("on_album");
        }

        public void CloseButtonStates_OnGroup()
        {
            _closeButtonStates.StateMachine.SendEvent("on_group");
        }

        /// <summary>
        /// The "up" senders for xBtn, infoButton, sparesButton, sparesTimer, menuButton and
        /// backToAlbumButton go to each button's own state machine, not to the container that holds
        /// it.
        /// </summary>
        public void XBtn_Up()
        {
            _xBtn.StateMachine.SendEvent("up");
        }

        /// <summary>
        /// The four ButtonStatesContainer events select which right-side button variant the
        /// container shows. FinishTimerOnSparesButton and IsInTimerState read this same machine.
        /// </summary>
        public void ButtonStatesContainer_Info()
        {
            _buttonStatesContainer.StateMachine.SendEvent("info");
        }

        public void ButtonStatesContainer_Spares()
        {
            _buttonStatesContainer.StateMachine.SendEvent("spares");
        }

        public void ButtonStatesContainer_SparesTimer()
        {
            _buttonStatesContainer.StateMachine.SendEvent("spares_timer");
        }

        public void ButtonStatesContainer_SparesDisable()
        {
            _buttonStatesContainer.StateMachine.SendEvent("spares_disable");
        }

        public void InfoButton_Up()
        {
            _infoButton.StateMachine.SendEvent("up");
        }

        public void SparesButton_Up()
        {
            _sparesButton.StateMachine.SendEvent("up");
        }

        public void StarsIconAnim_Static()
        {
            _starsIconAnim.StateMachine.SendEvent("static");
        }

        public void StarsIconAnim_Anim()
        {
            _starsIconAnim.StateMachine.SendEvent("anim");
        }

        public void SparesTimer_Up()
        {
            _sparesTimer.StateMachine.SendEvent("up");
        }

        public void LockStates_UnlockKingdom()
        {
            _lockStates.StateMachine.SendEvent("unlockKingdom");
        }

        public void LockStates_LockKingdom()
        {
            _lockStates.StateMachine.SendEvent("lockKingdom");
        }

        public void LockStates_LockKingdomAnim()
        {
            _lockStates.StateMachine.SendEvent("lockKingdomAnim");
        }

        /// <summary>
        /// "hide" is the same string the panel background and cover accept, but here it goes only
        /// to the convertIndications machine.
        /// </summary>
        public void ConvertIndications_Hide()
        {
            _convertIndications.StateMachine.SendEvent("hide");
        }

        public void ConvertIndications_Convert()
        {
            _convertIndications.StateMachine.SendEvent("convert");
        }

        public void MenuButton_Up()
        {
            _menuButton.StateMachine.SendEvent("up");
        }

        public void LogoStatesContainer_AlbumLogo()
        {
            _logoStatesContainer.StateMachine.SendEvent("albumLogo");
        }

        public void LogoStatesContainer_GroupLogo()
        {
            _logoStatesContainer.StateMachine.SendEvent("groupLogo");
        }

        public void LogoStatesContainer_PathLogo()
        {
            _logoStatesContainer.StateMachine.SendEvent("pathLogo");
        }

        public void GoToAlbumStatesContainer_OnAlbum()
        {
            _goToAlbumStatesContainer.StateMachine.SendEvent("on_album");
        }

        public void GoToAlbumStatesContainer_OnGroup()
        {
            _goToAlbumStatesContainer.StateMachine.SendEvent("on_group");
        }

        public void BackToAlbumButton_Up()
        {
            _backToAlbumButton.StateMachine.SendEvent("up");
        }

        /// <summary>
        /// ShowCoverAsync posts "show" and then "shown" to this same machine asynchronously. These
        /// synchronous senders skip the wait between the two.
        /// </summary>
        public void CoverStates_Init()
        {
            _coverStates.StateMachine.SendEvent("init");
        }

        public void CoverStates_Show()
        {
            _coverStates.StateMachine.SendEvent("show");
        }

        public void CoverStates_Shown()
        {
            _coverStates.StateMachine.SendEvent("shown");
        }

        public void CoverStates_Hide()
        {
            _coverStates.StateMachine.SendEvent("hide");
        }

        /// <summary>
        /// Every lookup searches inside a node found on an earlier line, so a parent line must stay
        /// above its children. Moving _sparesButton below _starsIconAnim, for example, would search
        /// inside a null field. The base call comes last, after all fields are assigned.
        /// </summary>
        protected override void InitializeComponents()
        {
            _bg = _sceneObject.FindById<LinearLayoutGroupNode>("bg");
            _centerButton = _sceneObject.FindById<LinearLayoutGroupNode>("centerButton");
            _rightSide = _sceneObject.FindById<LinearLayoutGroupNode>("rightSide");
            _coverStates = _sceneObject.FindById<ControlNode>("coverStates");
            _topInfoTooltipHolder = _bg.FindById<ControlNode>("topInfoTooltipHolder");
            _panelBgStates = _bg.FindById<ControlNode>("panelBgStates");
            _statesCapsuleContainer = _centerButton.FindById<BoundsLayoutElementNode>("statesCapsuleContainer");
            _closeButtonStates = _rightSide.FindById<ControlNode>("closeButtonStates");
            _buttonStatesContainer = _rightSide.FindById<ControlNode>("buttonStatesContainer");
            _menuButton = _rightSide.FindById<ButtonNode>("menuButton");
            _holder = _rightSide.FindById<ControlNode>("holder");
            _logoStatesContainer = _rightSide.FindById<ControlNode>("logoStatesContainer");
            _goToAlbumStatesContainer = _rightSide.FindById<ControlNode>("goToAlbumStatesContainer");
            _itemsCounterMain = _panelBgStates.FindById<BitmapTextNode>("itemsCounterMain");
            _starConverterHolder = _panelBgStates.FindById<ControlNode>("starConverterHolder");
            _centerBtnStates = _statesCapsuleContainer.FindById<ControlNode>("centerBtnStates");
            _xBtn = _closeButtonStates.FindById<ButtonNode>("xBtn");
            _infoButton = _buttonStatesContainer.FindById<ButtonNode>("infoButton");
            _sparesButton = _buttonStatesContainer.FindById<ButtonNode>("sparesButton");
            _sparesTimer = _buttonStatesContainer.FindById<ButtonNode>("sparesTimer");
            _lockStates = _buttonStatesContainer.FindById<ControlNode>("lockStates");
            _convertIndications = _buttonStatesContainer.FindById<ControlNode>("convertIndications");
            _logoContainer = _logoStatesContainer.FindById<ContainerNode>("logoContainer");
            // This id is capitalized, as is "GroupName" below, unlike the camel-case ids
            // elsewhere. Lookups are by exact id.
            _groupNameContainer = _logoStatesContainer.FindById<ContainerNode>("GroupNameContainer");
            _backToAlbumButton = _goToAlbumStatesContainer.FindById<ButtonNode>("backToAlbumButton");
            _statesCapsule = _centerBtnStates.FindById<ControlNode>("statesCapsule");
            _starsIconAnim = _sparesButton.FindById<ControlNode>("starsIconAnim");
            _sparesCount = _sparesButton.FindById<BitmapTextNode>("sparesCount");
            _hh = _sparesTimer.FindById<BitmapTextNode>("hh");
            _mm = _sparesTimer.FindById<BitmapTextNode>("mm");
            _ss = _sparesTimer.FindById<BitmapTextNode>("ss");
            _logo = _logoContainer.FindById<ContainerNode>("logo");
            _groupName = _groupNameContainer.FindById<MultilineBitmapTextNode>("GroupName");
            _capsuleTxt = _statesCapsule.FindById<ContainerNode>("capsuleTxt");
            _rewardTxt = _statesCapsule.FindById<BitmapTextNode>("rewardTxt");
            _yourNextRewardPath = _statesCapsule.FindById<BitmapTextNode>("yourNextRewardPath");
            _rewardPathTxt = _statesCapsule.FindById<BitmapTextNode>("rewardPathTxt");
            _completeAllGroupsTxt = _statesCapsule.FindById<ContainerNode>("completeAllGroupsTxt");
            _badgeRewardStates = _statesCapsule.FindById<ControlNode>("badgeRewardStates");
            _multiplierBadge = _statesCapsule.FindById<ControlNode>("multiplierBadge");
            _logoPlaceholder = _logo.FindById<ContainerNode>("logoPlaceholder");
            // The same id, capsuleTxt, appears twice. This lookup is scoped to the outer
            // capsuleTxt node, so it returns the nested one.
            _capsuleTxtcapsuleTxt = _capsuleTxt.FindById<ContainerNode>("capsuleTxt");
            _groupNameTxt = _capsuleTxt.FindById<BitmapTextNode>("groupNameTxt");
            _groupNameTxtCompleted = _capsuleTxt.FindById<BitmapTextNode>("groupNameTxtCompleted");
            _hoursTxt = _capsuleTxt.FindById<BitmapTextNode>("hoursTxt");
            _minutesTxt = _capsuleTxt.FindById<BitmapTextNode>("minutesTxt");
            _secondsTxt = _capsuleTxt.FindById<BitmapTextNode>("secondsTxt");
            _starConverterTxt = _completeAllGroupsTxt.FindById<BitmapTextNode>("starConverterTxt");
            _txt = _completeAllGroupsTxt.FindById<MultilineBitmapTextNode>("txt");
            _biggerRewardTxt = _badgeRewardStates.FindById<BitmapTextNode>("biggerRewardTxt");
            _multiplier = _multiplierBadge.FindById<BitmapTextNode>("multiplier");
            _placeholder = _logoPlaceholder.FindById<ContainerNode>("placeholder");
            _text = _capsuleTxtcapsuleTxt.FindById<MultilineBitmapTextNode>("text");

            base.InitializeComponents();
        }
    }
}
