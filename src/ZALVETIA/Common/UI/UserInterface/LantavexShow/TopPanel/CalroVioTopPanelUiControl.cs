/*
 * Runs a top panel whose visuals are a scene object, with each part held in its own node state
 * machine. InitializeComponents looks up every node by id, finding each under a parent found
 * earlier in the same method. OnInitialize turns button clicks into the control's events. Public
 * methods write text into bitmap text nodes and send named events to the state machines of the
 * cover, background, items counter, capsule, badges and right-side buttons. The async methods
 * await posted events so that steps run in order. State is held in the scene nodes and read back
 * from them, as IsInTimerState does.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.TopPanel;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Tools;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.LantavexShow.TopPanel {
    /// <summary>
    /// The class is bound to this scene resource, and the ids searched in InitializeComponents name
    /// nodes inside it.
    /// </summary>
    [SceneResource("CalroVio/TopPanel/topPanel.object")]
    public class CalroVioTopPanelUiControl :
        UiControl,
        IAlbumTopPanelUiControl {
        /// <summary>
        /// Names of state machine events and states. IsInState and the async posts use these
        /// constants, but the one-line helpers at the bottom pass the same names as literals, so
        /// renaming an event in the scene means changing both places.
        /// </summary>
        public static class States {
            public const string Init = "init";
            public const string Show = "show";
            public const string Hide = "hide";
            public const string StaticShow = "staticShow";
            public const string Path = "path";
            public const string AlbumCapsuleTxt = "album_capsule_txt";
            public const string AlbumAminTxt = "album_amin_txt";
            public const string GroupCapsuleTxt = "group_capsule_txt";
            public const string GroupCapsuleTxtAnim = "group_capsule_txt_anim";
            public const string GroupCapsuleComplete = "group_capsule_complete";
            public const string PathCapsuleTxt = "path_capsule_txt";
            public const string PathAminTxt = "path_amin_txt";
            public const string StarsConverterCapsule = "stars_converter_capsule";
            public const string StarsConverterCapsuleAnim = "stars_converter_capsule_anim";
            public const string StarsConverterCapsuleJump = "stars_converter_capsule_jump";
            public const string StarsConverterCapsuleTimer = "stars_converter_capsule_timer";
            public const string CapsuleCompleteAllGroup = "capsule_complete_all_group";
            public const string CapsuleCompletePath = "capsule_complete_path";
            public const string GroupCapsuleTxtHidden = "group_capsule_txt_hidden";
            public const string GroupCapsuleTxtAnimHidden = "group_capsule_txt_anim_hidden";
            /// <summary>
            /// These two names are sent to both the reward badge and the anniversary badge
            /// machines.
            /// </summary>
            public const string HideBadge = "hideBadge";
            public const string ShowBadge = "showBadge";
            public const string Off = "off";
            public const string On = "on";
            public const string OnAlbum = "on_album";
            public const string OnGroup = "on_group";
            /// <summary>
            /// Sent to the machines of individual buttons (x, info, spares, spares timer, menu,
            /// back-to-album) rather than to containers.
            /// </summary>
            public const string Up = "up";
            public const string Info = "info";
            public const string Spares = "spares";
            public const string SparesTimer = "spares_timer";
            public const string SparesDisable = "spares_disable";
            public const string Static = "static";
            public const string Anim = "anim";
            public const string AlbumLogo = "albumLogo";
            public const string GroupLogo = "groupLogo";
            public const string Shown = "shown";
        }

        #region GameComponents

        /// <summary>
        /// Node references filled by InitializeComponents. Each is found by id inside a parent node
        /// assigned earlier, so they are valid only after that method has run.
        /// </summary>
        protected LinearLayoutGroupNode                                  _bg;
        protected LinearLayoutGroupNode                                  _centerButton;
        protected LinearLayoutGroupNode                                  _rightSide;
        protected ControlNode                                            _coverStates;
        protected ControlNode                                            _itemsCounterStates;
        protected ControlNode                                            _panelBgStates;
        protected BoundsLayoutElementNode                                _statesCapsuleContainer;
        protected ControlNode                                            _closeButtonStates;
        protected ControlNode                                            _buttonStatesContainer;
        protected ButtonNode                                             _menuButton;
        protected ControlNode                                            _holder;
        protected ControlNode                                            _logoStatesContainer;
        protected ControlNode                                            _goToAlbumStatesContainer;
        /// <summary>
        /// Shows the overall "collected/total" counter written by SetTotalItemsCount.
        /// </summary>
        protected BitmapTextNode                                         _itemsCounterMain;
        protected ControlNode                                            _centerBtnStates;
        protected ButtonNode                                             _xBtn;
        protected ButtonNode                                             _infoButton;
        protected ButtonNode                                             _sparesButton;
        protected ButtonNode                                             _sparesTimer;
        protected ContainerNode                                          _starConverterHolder;
        /// <summary>
        /// Holds the "collected/total" text for the current group in the logo area, written by
        /// SetGroupCardInfo.
        /// </summary>
        protected BitmapTextNode                                         _groupTxt;
        protected MultilineBitmapTextNode                                _groupName;
        protected ButtonNode                                             _backToAlbumButton;
        protected ControlNode                                            _statesCapsule;
        protected ControlNode                                            _starsIconAnim;
        protected BitmapTextNode                                         _sparesCount;
        /// <summary>
        /// _hh, _mm and _ss are the countdown digits on the spares timer button. The capsule has
        /// its own set in _hoursTxt, _minutesTxt and _secondsTxt.
        /// </summary>
        protected BitmapTextNode                                         _hh;
        protected BitmapTextNode                                         _mm;
        protected BitmapTextNode                                         _ss;
        protected MultilineBitmapTextNode                                _groupNameTxt;
        protected MultilineBitmapTextNode                                _groupNameTxtCompleted;
        protected BitmapTextNode                                         _hoursTxt;
        protected BitmapTextNode                                         _minutesTxt;
        protected BitmapTextNode                                         _secondsTxt;
        protected BitmapTextNode                                         _rewardTxt;
        protected BitmapTextNode                                         _rewardPathTxt;
        protected BitmapTextNode                                         _starConverterTxt;
        protected ControlNode                                            _badgeRewardStates;
        protected ControlNode                                            _multiplierBadge;
        protected ControlNode                                            _anniversaryBadgeStates;
        protected ContainerNode                                          _extraRewardIndicatorHolder;
        protected BitmapTextNode                                         _biggerRewardTxt;
        protected BitmapTextNode                                         _multiplier;

        #endregion
        
        /// <summary>
        /// Both the back-to-album button and the x button raise CloseButtonClicked, and the spares
        /// button raises StarConverterButtonClicked.
        /// </summary>
        public event Action CloseButtonClicked;
        public event Action InfoButtonClicked;
        public event Action MenuButtonClicked;
        public event Action StarConverterButtonClicked;
        public event Action VideoButtonClicked;
        public event Action MapButtonClicked;
        
        /// <summary>
        /// These expose scene nodes as containers so other code can attach content to them. For
        /// example, the menu goes into the right-side holder and the tooltip goes into the star
        /// converter holder.
        /// </summary>
        public Game                                                         ControlGame               => Game;
        public ContainerNode                                                BackgroundNode            => _panelBgStates;
        public ContainerNode                                                CoverNode                 => _coverStates;
        public ContainerNode                                                MenuPlaceholder           => _holder;
        public ContainerNode                                                TooltipPlaceHolder        => _starConverterHolder;
        public ContainerNode                                                ExtraRewardIndicatorHolder => _extraRewardIndicatorHolder;
        public ContainerNode                                                BarButtonHolder           { get; }
        public ContainerNode                                                AlbumInfoTooltipsHolder   { get; }
        public Dictionary<KingdomType, string>                              KingdomsNames             { get; }

        /// <summary>
        /// Starts the star icon animation by sending "anim" to the icon machine inside the spares
        /// button. StarsIconAnim_Static sends the event that returns it.
        /// </summary>
        public void StartStarConverterIconAnimation() => StarsIconAnim_Anim();

        /// <summary>
        /// Posts "stars_converter_capsule" through PostStateMachineEventAsync and returns its task.
        /// Callers can await it and cancel it through the token. The synchronous
        /// StarConverterCapsuleAnimation below sends the "_anim" event instead.
        /// </summary>
        public Task StarConverterCapsuleAnim(CancellationToken token) => _statesCapsule.PostStateMachineEventAsync("stars_converter_capsule", token);

        /// <summary>
        /// Moves the right-side button container to its timer state, which IsInTimerState and
        /// FinishTimerOnSparesButton then read back.
        /// </summary>
        public void SetSparesTimerState() => ButtonStatesContainer_SparesTimer();

        public void StarConverterCapsuleAnimation() => StatesCapsule_StarsConverterCapsuleAnim();

        public void SetStarConverterCapsuleTimerState() => StatesCapsule_StarsConverterCapsuleTimer();

        public void HideItemsCounter() => ItemsCounterStates_Hide();

        public void HideCoverState() => CoverStates_Hide();

        /// <summary>
        /// The root node goes to the base UiControl, and every field starts unset until
        /// InitializeComponents fills it.
        /// </summary>
        public CalroVioTopPanelUiControl(AbstractNode rootNode) : base(rootNode) {}

        /// <summary>
        /// Wires the five found buttons to the public events. It needs InitializeComponents to have
        /// assigned these fields already, or the += on a null field throws NullReferenceException.
        /// The null-conditional invoke means a click with no subscribers does nothing.
        /// </summary>
        protected override void OnInitialize() {
            base.OnInitialize();

            _backToAlbumButton.Clicked += () => CloseButtonClicked?.Invoke();
            _xBtn.Clicked              += () => CloseButtonClicked?.Invoke();
            _menuButton.Clicked        += () => MenuButtonClicked?.Invoke();
            _infoButton.Clicked        += () => InfoButtonClicked?.Invoke();
            _sparesButton.Clicked      += () => StarConverterButtonClicked?.Invoke();
        }

        /// <summary>
        /// Switches three separate machines to their album variants together: the logo shows the
        /// album logo, the go-to-album area shows its album state and the close button shows its
        /// album state.
        /// </summary>
        public void SetAlbumStateLogo() {
            LogoStatesContainer_AlbumLogo();
            GoToAlbumStatesContainer_OnAlbum();
            CloseButtonStates_OnAlbum();
        }

        /// <summary>
        /// Picks one of two capsule states. True shows the all-groups-complete capsule, and false
        /// shows the album capsule text.
        /// </summary>
        public void UpdateCapsuleState(bool isCompleted) {
            if (isCompleted)
                StatesCapsule_CapsuleCompleteAllGroup();
            else
                StatesCapsule_AlbumCapsuleTxt();
        }

        /// <summary>
        /// With the animation flag set, it awaits the background "init" event before sending "init"
        /// to the items counter, so the counter starts only after the background sequence has
        /// finished. Without it, both get static show events at once and nothing is awaited.
        /// </summary>
        public async Task ShowBgStateAndCounterAsync(bool withInitAnimation, CancellationToken cancellationToken) {
            if (withInitAnimation) {
                // If the awaited task ends canceled or faulted, the exception propagates and the
                // items counter receives no event.
                await _panelBgStates.PostStateMachineEventAsync(States.Init, cancellationToken);
                ItemsCounterStates_Init();
            }
            else {
                PanelBgStates_StaticShow();
                ItemsCounterStates_Show();
            }
        }

        /// <summary>
        /// Writes the balance as text using ToCommaSeparatedString. No state change is sent, so the
        /// capsule must already be in a state that shows this text node.
        /// </summary>
        public void SetStarBalanceInCapsule(int starBalance) => _starConverterTxt.TextRenderer.Text = starBalance.ToCommaSeparatedString();

        /// <summary>
        /// Posts "show" and then "shown" to the cover machine one after the other. The second post
        /// starts only once the first task has completed. If the first ends canceled, the await
        /// throws and "shown" is never posted.
        /// </summary>
        public async Task ShowCoverAsync(CancellationToken cancellationToken) {
            await _coverStates.PostStateMachineEventAsync(States.Show, cancellationToken);
            await _coverStates.PostStateMachineEventAsync(States.Shown, cancellationToken);
        }

        #region StarConverter

        /// <summary>
        /// This setter has no getter, so the count exists only as the text of the sparesCount node
        /// inside the spares button.
        /// </summary>
        public int SparesCount { set => _sparesCount.TextRenderer.Text = value.ToCommaSeparatedString(); }

        /// <summary>
        /// A plain stored value. Unlike the setters around it, it writes to no node.
        /// </summary>
        public double StarConverterReward { get; set; }

        #endregion

        /// <summary>
        /// Write-only properties that render into capsule text nodes. Reward is also assigned by
        /// SetGroupInfo and SetHiddenGroupInfo.
        /// </summary>
        public long Reward { set => _rewardTxt.TextRenderer.Text = value.ToCommaSeparatedString(); }

        public string GroupName { set => _groupName.TextRenderer.Text = value; }

        public long PathReward { set => _rewardPathTxt.TextRenderer.Text = value.ToCommaSeparatedString(); }

        /// <summary>
        /// Reads the current state of the button container machine instead of keeping a flag, so it
        /// stays in step with events sent from anywhere.
        /// </summary>
        public bool IsInTimerState => _buttonStatesContainer.IsInState(States.SparesTimer);

        /// <summary>
        /// Hours come from TotalHours truncated to an int, while minutes and seconds are the
        /// component values. For 1 day, 2 h, 5 min and 9 s, TotalHours is about 26.09, giving "26",
        /// "05", "09". Hours do not wrap at 24. D2 sets only a minimum width, so 100 hours shows
        /// "100".
        /// </summary>
        public void StarConverterSparesTimeLeft(TimeSpan timeSpan) {
            _hh.TextRenderer.Text = $"{(int)timeSpan.TotalHours:D2}";
            _mm.TextRenderer.Text = $"{timeSpan.Minutes:D2}";
            _ss.TextRenderer.Text = $"{timeSpan.Seconds:D2}";
        }

        /// <summary>
        /// Uses the same formatting as StarConverterSparesTimeLeft, but writes to the capsule's
        /// timer text nodes instead of the spares button's.
        /// </summary>
        public void StarConverterCapsuleTimeLeft(TimeSpan timeSpan) {
            _hoursTxt.TextRenderer.Text   = $"{(int)timeSpan.TotalHours:D2}";
            _minutesTxt.TextRenderer.Text = $"{timeSpan.Minutes:D2}";
            _secondsTxt.TextRenderer.Text = $"{timeSpan.Seconds:D2}";
        }

        /// <summary>
        /// Switches the capsule to its group text state, then fills the logo name and counter, the
        /// capsule's group name and the reward. The group name goes to two nodes: _groupName in the
        /// logo area and _groupNameTxt in the capsule.
        /// </summary>
        public void SetGroupInfo(int cardCount, int collectedCardCount, string groupName, long groupReward) {
            StatesCapsule_GroupCapsuleTxt();

            SetGroupLogoInfo(cardCount, collectedCardCount, groupName);
            _groupNameTxt.TextRenderer.Text = groupName;
            Reward                          = groupReward;
        }

        /// <summary>
        /// The hidden variant sets the counter and reward but never writes a group name. The logo
        /// text keeps whatever name was last written there.
        /// </summary>
        public void SetHiddenGroupInfo(int cardCount, int collectedCardCount, long groupReward) {
            StatesCapsule_GroupCapsuleTxtHidden();

            SetGroupCardInfo(cardCount, collectedCardCount);
            Reward = groupReward;
        }

        /// <summary>
        /// Shows only the completed-capsule state with the name. Counter and reward texts are not
        /// touched.
        /// </summary>
        public void SetCompletedGroupInfo(string groupName) {
            StatesCapsule_GroupCapsuleComplete();
            _groupNameTxtCompleted.TextRenderer.Text = groupName;
        }

        /// <summary>
        /// Writes collected before total, so 3 collected of 12 cards reads "3/12". Values are not
        /// checked, so collected above total still prints as given.
        /// </summary>
        private void SetGroupCardInfo(int cardCount, int collectedCardCount) => _groupTxt.TextRenderer.Text = $"{collectedCardCount}/{cardCount}";

        public void SetGroupLogoInfo(int cardCount, int collectedCardCount, string groupName) {
            GroupName = groupName;
            SetGroupCardInfo(cardCount, collectedCardCount);
        }

        /// <summary>
        /// Uses the same "collected/total" format as SetGroupCardInfo, but writes to the main items
        /// counter in the background area.
        /// </summary>
        public void SetTotalItemsCount(int cardCount, int collectedCardCount) => _itemsCounterMain.TextRenderer.Text = $"{collectedCardCount}/{cardCount}";

        /// <summary>
        /// Sets Hidden to false on the menu button directly, without going through its state
        /// machine.
        /// </summary>
        public void ResetMenuButtonVisibility() => _menuButton.Hidden = false;

        #region RewardBadge

        /// <summary>
        /// The text is written before the badge is switched on, so the badge appears already
        /// showing the new value. A multiplier of 3 shows "3".
        /// </summary>
        public void ShowMultiplierBadgeValue(int rewardMultiplier) {
            _multiplier.TextRenderer.Text = $"{rewardMultiplier}";
            MultiplierBadge_On();
        }

        public void HideRewardBadge() => BadgeRewardStates_HideBadge();

        public void ShowRewardBadge() => BadgeRewardStates_ShowBadge();

        #endregion
        
        public void ShowConvertBadge() {}

        public void HideConvertBadge() {}

        public void ShowTopPanel() {}

        public void HideTopPanel() {}

        #region SparesButtonState

        /// <summary>
        /// Maps the flag onto the multiplier badge's "on" and "off" events.
        /// </summary>
        public void SetMultiplierBadgeState(bool badgeVisible) {
            if (badgeVisible)
                MultiplierBadge_On();
            else
                MultiplierBadge_Off();
        }

        /// <summary>
        /// Sends true as "spares" and false as "spares_disable". Either event replaces a running
        /// timer state on the same container machine.
        /// </summary>
        public void SetSparesButtonState(bool isEnabled) {
            if (isEnabled)
                ButtonStatesContainer_Spares();
            else
                ButtonStatesContainer_SparesDisable();
        }

        /// <summary>
        /// Returns the container to the enabled spares state only when it is in the timer state.
        /// Info and disabled states are left as they are, so calling this repeatedly is harmless.
        /// </summary>
        public void FinishTimerOnSparesButton() {
            if (_buttonStatesContainer.IsInState(States.SparesTimer))
                ButtonStatesContainer_Spares();
        }

        #endregion

        public Task ChangeGroupNameAsync(KingdomType kingdomType) => Task.CompletedTask;

        public Task ChangeGroupNameAsync(string formattedGroupName) => Task.CompletedTask;

        public Task RunSparesJumpAnim(CancellationToken cancellationToken) => Task.CompletedTask;

        public void RunSecondCapsuleAnimation() {}

        public void SetMiniGameMemorialMode() {}

        public void ShowBackgroundWithoutAnimation() {}

        public void ShowStarIconWithoutAnimation() {}

        public void UpdateStarConverterLock(bool isStarConverterOpened) {}

        public void UpdateMapLockState(bool isUnlocked) {}

        public void SetGoToAlbumState(GoToAlbumStates albumState) {}

        public void SetMiniGameState(long reward) {}

        public void UpdateKingdomLock(bool isGroupOpen) {}

        public void ShowStarConverterLockAnimation() {}

        public void PrepareGroupStateControls() {}

        public void PrepareStarConverterStateControls() {}

        public void PrepareIconsForStarConverter() {}

        public void PrepareIconsForMap() {}

        public void SetBarMultiplier(double multiplier) {}

        public void PrepareIconsForPath() {}

        public void UpdatePathCapsuleState(long finishCoinsReward, bool isPathFinished) {}

        #region GoToAlbum Capsule
        /// <summary>
        /// One-line helpers that each send a single named event synchronously through
        /// StateMachine.SendEvent. The async methods above use PostStateMachineEventAsync when the
        /// caller needs to await the result.
        /// </summary>
        public void ItemsCounterStates_Init()           => _itemsCounterStates.StateMachine          .SendEvent("init");

        public void ItemsCounterStates_Show()           => _itemsCounterStates.StateMachine          .SendEvent("show");

        public void ItemsCounterStates_Hide()           => _itemsCounterStates.StateMachine          .SendEvent("hide");

        public void PanelBgStates_Init()                => _panelBgStates.StateMachine               .SendEvent("init");

        public void PanelBgStates_StaticShow()          => _panelBgStates.StateMachine               .SendEvent("staticShow");

        public void PanelBgStates_Path()                => _panelBgStates.StateMachine               .SendEvent("path");

        /// <summary>
        /// The capsule machine holds one state at a time, so each of these events replaces the
        /// album, group, path, star converter or completion view that came before.
        /// </summary>
        public void StatesCapsule_AlbumCapsuleTxt()     => _statesCapsule.StateMachine               .SendEvent("album_capsule_txt");

        public void StatesCapsule_AlbumAminTxt()        => _statesCapsule.StateMachine               .SendEvent("album_amin_txt");

        public void StatesCapsule_GroupCapsuleTxt()     => _statesCapsule.StateMachine               .SendEvent("group_capsule_txt");

        public void StatesCapsule_GroupCapsuleTxtAnim() => _statesCapsule.StateMachine               .SendEvent("group_capsule_txt_anim");

        public void StatesCapsule_GroupCapsuleComplete() => _statesCapsule.StateMachine              .SendEvent("group_capsule_complete");

        public void StatesCapsule_PathCapsuleTxt()      => _statesCapsule.StateMachine               .SendEvent("path_capsule_txt");
        
        public void StatesCapsule_PathAminTxt()         => _statesCapsule.StateMachine               .SendEvent("path_amin_txt");

        public void StatesCapsule_StarsConverterCapsule() => _statesCapsule.StateMachine             .SendEvent("stars_converter_capsule");

        public void StatesCapsule_StarsConverterCapsuleAnim() => _statesCapsule.StateMachine         .SendEvent("stars_converter_capsule_anim");

        public void StatesCapsule_StarsConverterCapsuleJump() => _statesCapsule.StateMachine         .SendEvent("stars_converter_capsule_jump");

        public void StatesCapsule_StarsConverterCapsuleTimer() => _statesCapsule.StateMachine        .SendEvent("stars_converter_capsule_timer");

        public void StatesCapsule_CapsuleCompleteAllGroup() => _statesCapsule.StateMachine           .SendEvent("capsule_complete_all_group");

        public void StatesCapsule_CapsuleCompletePath() => _statesCapsule.StateMachine               .SendEvent("capsule_complete_path");

        public void StatesCapsule_GroupCapsuleTxtHidden() => _statesCapsule.StateMachine             .SendEvent("group_capsule_txt_hidden");

        public void StatesCapsule_GroupCapsuleTxtAnimHidden() => _statesCapsule.StateMachine         .SendEvent("group_capsule_txt_anim_hidden");

        public void BadgeRewardStates_HideBadge() => _badgeRewardStates.StateMachine                 .SendEvent("hideBadge");

        public void BadgeRewardStates_ShowBadge() => _badgeRewardStates.StateMachine                 .SendEvent("showBadge");

        public void MultiplierBadge_Off() => _multiplierBadge.StateMachine                           .SendEvent("off");

        public void MultiplierBadge_On() => _multiplierBadge.StateMachine                            .SendEvent("on");

        public void AnniversaryBadgeStates_HideBadge() => _anniversaryBadgeStates.StateMachine       .SendEvent("hideBadge");

        public void AnniversaryBadgeStates_ShowBadge() => _anniversaryBadgeStates.StateMachine       .SendEvent("showBadge");

        public void CloseButtonStates_OnAlbum() => _closeButtonStates.StateMachine                   .SendEvent("on_album");

        public void CloseButtonStates_OnGroup() => _closeButtonStates.StateMachine                   .SendEvent("on_group");

        public void XBtn_Up() => _xBtn.StateMachine                                                  .SendEvent("up");

        public void ButtonStatesContainer_Info() => _buttonStatesContainer.StateMachine              .SendEvent("info");

        public void ButtonStatesContainer_Spares() => _buttonStatesContainer.StateMachine            .SendEvent("spares");

        public void ButtonStatesContainer_SparesTimer() => _buttonStatesContainer.StateMachine       .SendEvent("spares_timer");

        public void ButtonStatesContainer_SparesDisable() => _buttonStatesContainer.StateMachine     .SendEvent("spares_disable");

        public void InfoButton_Up() => _infoButton.StateMachine                                      .SendEvent("up");

        public void SparesButton_Up() => _sparesButton.StateMachine                                  .SendEvent("up");

        public void StarsIconAnim_Static() => _starsIconAnim.StateMachine                            .SendEvent("static");

        public void StarsIconAnim_Anim() => _starsIconAnim.StateMachine                              .SendEvent("anim");

        public void SparesTimer_Up() => _sparesTimer.StateMachine                                    .SendEvent("up");

        public void MenuButton_Up() => _menuButton.StateMachine                                      .SendEvent("up");

        public void LogoStatesContainer_AlbumLogo() => _logoStatesContainer.StateMachine             .SendEvent("albumLogo");

        public void LogoStatesContainer_GroupLogo() => _logoStatesContainer.StateMachine             .SendEvent("groupLogo");

        public void GoToAlbumStatesContainer_OnAlbum() => _goToAlbumStatesContainer.StateMachine     .SendEvent("on_album");

        public void GoToAlbumStatesContainer_OnGroup() => _goToAlbumStatesContainer.StateMachine     .SendEvent("on_group");

        public void BackToAlbumButton_Up() => _backToAlbumButton.StateMachine                        .SendEvent("up");

        /// <summary>
        /// The cover helpers send the same events that ShowCoverAsync posts asynchronously.
        /// CoverStates_Show followed by CoverStates_Shown does not wait for the show step to
        /// finish.
        /// </summary>
        public void CoverStates_Init() => _coverStates.StateMachine                                  .SendEvent("init");

        public void CoverStates_Show() => _coverStates.StateMachine                                  .SendEvent("show");

        public void CoverStates_Shown() => _coverStates.StateMachine                                 .SendEvent("shown");

        public void CoverStates_Hide() => _coverStates.StateMachine                                  .SendEvent("hide");
        #endregion

        /// <summary>
        /// Lookups form a chain from the scene root down through parents found earlier in this
        /// method, so their order matters. For example, _statesCapsule is found under
        /// _centerBtnStates, which is under _statesCapsuleContainer, which is under _centerButton.
        /// Moving a node to another parent in the scene file means updating the lookup that uses
        /// it.
        /// </summary>
        protected override void InitializeComponents() {

            #region Find GameComponents
            _bg                             = _sceneObject                 .FindById<LinearLayoutGroupNode>("bg");
            _centerButton                   = _sceneObject                 .FindById<LinearLayoutGroupNode>("centerButton");
            _rightSide                      = _sceneObject                 .FindById<LinearLayoutGroupNode>("rightSide");
            _coverStates                    = _sceneObject                 .FindById<ControlNode>("coverStates");
            // From here each lookup searches a parent assigned above instead of the whole scene
            // object, which limits each id to that parent's subtree.
            _itemsCounterStates             = _bg.FindById<ControlNode>("itemsCounterStates");
            _panelBgStates                  = _bg.FindById<ControlNode>("panelBgStates");
            _statesCapsuleContainer         = _centerButton.FindById<BoundsLayoutElementNode>("statesCapsuleContainer");
            _closeButtonStates              = _rightSide.FindById<ControlNode>("closeButtonStates");
            _buttonStatesContainer          = _rightSide.FindById<ControlNode>("buttonStatesContainer");
            _menuButton                     = _rightSide.FindById<ButtonNode>("menuButton");
            _holder                         = _rightSide.FindById<ControlNode>("holder");
            _logoStatesContainer            = _rightSide.FindById<ControlNode>("logoStatesContainer");
            _goToAlbumStatesContainer       = _rightSide.FindById<ControlNode>("goToAlbumStatesContainer");
            _itemsCounterMain               = _itemsCounterStates.FindById<BitmapTextNode>("itemsCounterMain");
            _centerBtnStates                = _statesCapsuleContainer.FindById<ControlNode>("centerBtnStates");
            _xBtn                           = _closeButtonStates.FindById<ButtonNode>("xBtn");
            _infoButton                     = _buttonStatesContainer.FindById<ButtonNode>("infoButton");
            _sparesButton                   = _buttonStatesContainer.FindById<ButtonNode>("sparesButton");
            _sparesTimer                    = _buttonStatesContainer.FindById<ButtonNode>("sparesTimer");
            _starConverterHolder            = _buttonStatesContainer.FindById<ContainerNode>("starConverterHolder");
            _groupTxt                       = _logoStatesContainer.FindById<BitmapTextNode>("GroupTxt");
            _groupName                      = _logoStatesContainer.FindById<MultilineBitmapTextNode>("GroupName");
            _backToAlbumButton              = _goToAlbumStatesContainer.FindById<ButtonNode>("backToAlbumButton");
            // All the capsule texts, badges and the extra reward holder below are looked up inside
            // this node, so they change along with the capsule's states.
            _statesCapsule                  = _centerBtnStates.FindById<ControlNode>("statesCapsule");
            _starsIconAnim                  = _sparesButton.FindById<ControlNode>("starsIconAnim");
            _sparesCount                    = _sparesButton.FindById<BitmapTextNode>("sparesCount");
            _hh                             = _sparesTimer.FindById<BitmapTextNode>("hh");
            _mm                             = _sparesTimer.FindById<BitmapTextNode>("mm");
            _ss                             = _sparesTimer.FindById<BitmapTextNode>("ss");
            _groupNameTxt                   = _statesCapsule.FindById<MultilineBitmapTextNode>("groupNameTxt");
            _groupNameTxtCompleted          = _statesCapsule.FindById<MultilineBitmapTextNode>("groupNameTxtCompleted");
            _hoursTxt                       = _statesCapsule.FindById<BitmapTextNode>("hoursTxt");
            _minutesTxt                     = _statesCapsule.FindById<BitmapTextNode>("minutesTxt");
            _secondsTxt                     = _statesCapsule.FindById<BitmapTextNode>("secondsTxt");
            _rewardTxt                      = _statesCapsule.FindById<BitmapTextNode>("rewardTxt");
            _rewardPathTxt                  = _statesCapsule.FindById<BitmapTextNode>("rewardPathTxt");
            _starConverterTxt               = _statesCapsule.FindById<BitmapTextNode>("starConverterTxt");
            _badgeRewardStates              = _statesCapsule.FindById<ControlNode>("badgeRewardStates");
            _multiplierBadge                = _statesCapsule.FindById<ControlNode>("multiplierBadge");
            _anniversaryBadgeStates         = _statesCapsule.FindById<ControlNode>("anniversaryBadgeStates");
            _extraRewardIndicatorHolder     = _statesCapsule.FindById<ContainerNode>("extraRewardIndicatorHolder");
            _biggerRewardTxt                = _badgeRewardStates.FindById<BitmapTextNode>("biggerRewardTxt");
            _multiplier                     = _multiplierBadge.FindById<BitmapTextNode>("multiplier");
            #endregion

            // The base call comes after every field has been assigned.
            base.InitializeComponents();
        }
    }
}
