/*
 * Drives a top-panel scene and the game code that controls it. InitializeComponents looks up each
 * named scene node under a parent it has already found. OnInitialize then turns the panel's button
 * clicks into the control's events. After that, the public methods write counts, rewards, names
 * and timers into text nodes and switch named state machines, using string constants from States.
 * Most switches are immediate SendEvent calls, while the async methods post events and await them
 * so callers can run animations in sequence.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.TopPanel;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.MiniLantavexShow
{
  public partial class MiniCalroVioTopPanelUiControl : UiControl, IAlbumTopPanelUiControl
  {
    #region InternalComponentsConstructor
    /// <summary>
    /// Raised by both the back-to-album button and the x button, so a subscriber cannot tell which
    /// of the two was pressed.
    /// </summary>
    public event Action CloseButtonClicked;
    /// <summary>
    /// Raised by the info button inside buttonStatesContainer and by the character info button.
    /// </summary>
    public event Action InfoButtonClicked;
    /// <summary>
    /// Raised by the menu button and by the info button that sits inside menuButtonStates.
    /// </summary>
    public event Action MenuButtonClicked;
    /// <summary>
    /// Raised when the spares button is clicked.
    /// </summary>
    public event Action StarConverterButtonClicked;
    public event Action VideoButtonClicked;
    public event Action MapButtonClicked;

    /// <summary>
    /// Exposes the base control's Game to callers that hold only the interface.
    /// </summary>
    public Game ControlGame => Game;

    /// <summary>
    /// These holders return fields that InitializeComponents fills, so they are null if read before
    /// that lookup has run.
    /// </summary>
    public ContainerNode BackgroundNode => _panelBgStates;

    public ContainerNode CoverNode => _coverStates;

    /// <summary>
    /// The menu placeholder is the node with id holder under rightSide.
    /// </summary>
    public ContainerNode MenuPlaceholder => _holder;

    /// <summary>
    /// The tooltip placeholder is the star converter holder inside buttonStatesContainer, not a
    /// node of its own.
    /// </summary>
    public ContainerNode TooltipPlaceHolder => _starConverterHolder;

    public ContainerNode ExtraRewardIndicatorHolder => _extraRewardIndicatorHolder;

    public ContainerNode BarButtonHolder { get; }
    public ContainerNode AlbumInfoTooltipsHolder { get; }
    public Dictionary<KingdomType, string> KingdomsNames { get; }

    /// <summary>
    /// The anim event goes to the stars icon inside the spares button, and StarsIconAnim_Static
    /// sends static to the same node.
    /// </summary>
    public void StartStarConverterIconAnimation()
    {
      StarsIconAnim_Anim();
    }

    /// <summary>
    /// Unlike StarConverterCapsuleAnimation, this posts the plain stars_converter_capsule event and
    /// hands back the post task, so the caller can await it and pass a cancellation token.
    /// </summary>
    public Task StarConverterCapsuleAnim(CancellationToken token)
    {
      return _statesCapsule.PostStateMachineEventAsync(States.StarsConverterCapsule, token);
    }

    /// <summary>
    /// Switches the button container to spares_timer, the state that IsInTimerState and
    /// FinishTimerOnSparesButton test for.
    /// </summary>
    public void SetSparesTimerState()
    {
      ButtonStatesContainer_SparesTimer();
    }

    /// <summary>
    /// Sends stars_converter_capsule_anim immediately, and nothing here waits for it.
    /// </summary>
    public void StarConverterCapsuleAnimation()
    {
      StatesCapsule_StarsConverterCapsuleAnim();
    }

    /// <summary>
    /// Capsule timer state; StarConverterCapsuleTimeLeft supplies its hours, minutes and seconds.
    /// </summary>
    public void SetStarConverterCapsuleTimerState()
    {
      StatesCapsule_StarsConverterCapsuleTimer();
    }

    public void HideItemsCounter()
    {
      ItemsCounterStates_Hide();
    }

    public void HideCoverState()
    {
      CoverStates_Hide();
    }

    protected override void OnInitialize()
    {
      base.OnInitialize();
      // The handlers dereference button fields that InitializeComponents assigns, so those lookups
      // must already have happened. Each lambda reads the event when the click happens, so
      // subscribers added later still get it, and the null check skips clicks that have no
      // subscriber.
      _backToAlbumButton.Clicked += () => CloseButtonClicked?.Invoke();
      _xBtn.Clicked += () => CloseButtonClicked?.Invoke();
      _menuButton.Clicked += () => MenuButtonClicked?.Invoke();
      _menuButtonStatesinfoButton.Clicked += () => MenuButtonClicked?.Invoke();
      _buttonStatesContainerinfoButton.Clicked += () => InfoButtonClicked?.Invoke();
      _charInfoButton.Clicked += () => InfoButtonClicked?.Invoke();
      _sparesButton.Clicked += () => StarConverterButtonClicked?.Invoke();
    }

    /// <summary>
    /// Album mode switches three separate containers together: the logo, the go-to-album area and
    /// the close button.
    /// </summary>
    public void SetAlbumStateLogo()
    {
      LogoStatesContainer_AlbumLogo();
      GoToAlbumStatesContainer_OnAlbum();
      CloseButtonStates_OnAlbum();
    }

    /// <summary>
    /// true shows the all-groups-complete capsule, and false shows the plain album capsule text.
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
    /// With animation, the background's init is awaited before the counter gets its init event, so
    /// the counter starts only after that task completes. Without animation, both are sent straight
    /// to their shown states with no waiting.
    /// </summary>
    public async Task ShowBgStateAndCounterAsync(bool withInitAnimation, CancellationToken cancellationToken)
    {
      if (withInitAnimation)
      {
        await _panelBgStates.PostStateMachineEventAsync(States.Init, cancellationToken);
        ItemsCounterStates_Init();
      }
      else
      {
        PanelBgStates_StaticShow();
        ItemsCounterStates_Show();
      }
    }

    public void SetStarBalanceInCapsule(int starBalance)
    {
      // The star balance goes into the capsule's star converter text, formatted by
      // ToCommaSeparatedString.
      _starConverterTxt.TextRenderer.Text = starBalance.ToCommaSeparatedString();
    }

    /// <summary>
    /// Show and then shown are posted to the cover in order, and the second is posted only after
    /// the first task completes.
    /// </summary>
    public async Task ShowCoverAsync(CancellationToken cancellationToken)
    {
      await _coverStates.PostStateMachineEventAsync(States.Show, cancellationToken);
      await _coverStates.PostStateMachineEventAsync(States.Shown, cancellationToken);
    }

    /// <summary>
    /// The setters here are write-only: each one formats its value into a text node and keeps no
    /// copy, so the value cannot be read back.
    /// </summary>
    public int SparesCount
    {
      set => _sparesCount.TextRenderer.Text = value.ToCommaSeparatedString();
    }

    public double StarConverterReward { get; set; }

    public long Reward
    {
      // The reward text lives in the capsule, and PathReward writes a separate path reward node
      // next to it.
      set => _rewardTxt.TextRenderer.Text = value.ToCommaSeparatedString();
    }

    public string GroupName
    {
      // Sets the logo's multiline name node. The capsule's own groupNameTxt is written separately
      // in SetGroupInfo.
      set => _groupName.TextRenderer.Text = value;
    }

    public long PathReward
    {
      set => _rewardPathTxt.TextRenderer.Text = value.ToCommaSeparatedString();
    }

    /// <summary>
    /// True only while buttonStatesContainer is in spares_timer; spares and spares_disable both
    /// read as false.
    /// </summary>
    public bool IsInTimerState => _buttonStatesContainer.IsInState(States.SparesTimer);

    /// <summary>
    /// Hours come from TotalHours, so whole days are folded in. For example, 1 day 2 h 5 min 9 s
    /// has TotalHours 26.08 and is shown as 26, 05, 09. D2 pads to at least two digits and never
    /// truncates, so 123 hours shows as 123.
    /// </summary>
    public void StarConverterSparesTimeLeft(TimeSpan timeSpan)
    {
      _hh.TextRenderer.Text = $"{(int)timeSpan.TotalHours:D2}";
      _mm.TextRenderer.Text = $"{timeSpan.Minutes:D2}";
      _ss.TextRenderer.Text = $"{timeSpan.Seconds:D2}";
    }

    /// <summary>
    /// Same formatting as StarConverterSparesTimeLeft, but written to the capsule's timer nodes
    /// instead of the spares button's timer.
    /// </summary>
    public void StarConverterCapsuleTimeLeft(TimeSpan timeSpan)
    {
      _hoursTxt.TextRenderer.Text = $"{(int)timeSpan.TotalHours:D2}";
      _minutesTxt.TextRenderer.Text = $"{timeSpan.Minutes:D2}";
      _secondsTxt.TextRenderer.Text = $"{timeSpan.Seconds:D2}";
    }

    /// <summary>
    /// Switches the capsule to group text and then fills the logo name and card count, the
    /// capsule's own name node and the reward. The same name therefore appears in both the logo and
    /// the capsule.
    /// </summary>
    public void SetGroupInfo(int cardCount, int collectedCardCount, string groupName, long groupReward)
    {
      StatesCapsule_GroupCapsuleTxt();
      SetGroupLogoInfo(cardCount, collectedCardCount, groupName);
      _groupNameTxt.TextRenderer.Text = groupName;
      (this as IAlbumTopPanelUiControl).Reward = groupReward;
    }

    /// <summary>
    /// Hidden variant: only the card count and the reward are written, and both group name nodes
    /// keep whatever they held before.
    /// </summary>
    public void SetHiddenGroupInfo(int cardCount, int collectedCardCount, long groupReward)
    {
      StatesCapsule_GroupCapsuleTxtHidden();
      SetGroupCardInfo(cardCount, collectedCardCount);
      (this as IAlbumTopPanelUiControl).Reward = groupReward;
    }

    /// <summary>
    /// A completed group shows only its name, in a separate completed text node; the count and the
    /// reward are left untouched.
    /// </summary>
    public void SetCompletedGroupInfo(string groupName)
    {
      StatesCapsule_GroupCapsuleComplete();
      _groupNameTxtCompleted.TextRenderer.Text = groupName;
    }

    /// <summary>
    /// The collected count comes first, so 3 collected of 9 reads 3/9. Both numbers are printed
    /// exactly as given.
    /// </summary>
    void SetGroupCardInfo(int cardCount, int collectedCardCount)
    {
      _groupTxt.TextRenderer.Text = $"{collectedCardCount}/{cardCount}";
    }

    /// <summary>
    /// Writes the name into the logo's GroupName node through the interface property and the count
    /// into GroupTxt, without changing any state machine.
    /// </summary>
    public void SetGroupLogoInfo(int cardCount, int collectedCardCount, string groupName)
    {
      (this as IAlbumTopPanelUiControl).GroupName = groupName;
      SetGroupCardInfo(cardCount, collectedCardCount);
    }

    /// <summary>
    /// Same collected/total format, but for the overall counter in the background; for example, 40
    /// of 120 reads 40/120.
    /// </summary>
    public void SetTotalItemsCount(int cardCount, int collectedCardCount)
    {
      _itemsCounterMain.TextRenderer.Text = $"{collectedCardCount}/{cardCount}";
    }

    public void ResetMenuButtonVisibility() { }

    /// <summary>
    /// The number is written before the badge is switched on, so the on state is entered with the
    /// new value already in place.
    /// </summary>
    public void ShowMultiplierBadgeValue(int rewardMultiplier)
    {
      _multiplier.TextRenderer.Text = rewardMultiplier.ToString();
      MultiplierBadge_On();
    }

    /// <summary>
    /// Hides the reward badge inside the capsule; ShowRewardBadge sends the matching showBadge
    /// event.
    /// </summary>
    public void HideRewardBadge()
    {
      BadgeRewardStates_HideBadge();
    }

    public void ShowRewardBadge()
    {
      BadgeRewardStates_ShowBadge();
    }

    public void ShowConvertBadge() { }

    public void HideConvertBadge() { }

    public void ShowTopPanel() { }

    public void HideTopPanel() { }

    /// <summary>
    /// Only sends on or off to multiplierBadge and leaves its number alone;
    /// ShowMultiplierBadgeValue is the path that also updates the number.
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
      };
    }

    /// <summary>
    /// Enabled sends spares and disabled sends spares_disable to the same container that also holds
    /// the timer state.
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
    /// Goes back to spares only from spares_timer, so a button disabled through
    /// SetSparesButtonState stays disabled when a timer ends.
    /// </summary>
    public void FinishTimerOnSparesButton()
    {
      if (_buttonStatesContainer.IsInState(States.SparesTimer))
      {
        ButtonStatesContainer_Spares();
      }
    }

    public Task ChangeGroupNameAsync(KingdomType kingdomType)
    {
      return Task.CompletedTask;
    }

    public Task ChangeGroupNameAsync(string formattedGroupName)
    {
      return Task.CompletedTask;
    }

    public Task RunSparesJumpAnim(CancellationToken cancellationToken)
    {
      return Task.CompletedTask;
    }

    public void RunSecondCapsuleAnimation() { }
    public void SetMiniGameMemorialMode() { }
    public void ShowBackgroundWithoutAnimation() { }
    public void ShowStarIconWithoutAnimation() { }
    public void UpdateStarConverterLock(bool isStarConverterOpened) { }
    public void UpdateMapLockState(bool isUnlocked) { }
    public void SetGoToAlbumState(GoToAlbumStates albumState) { }
    public void SetMiniGameState(long reward) { }
    public void UpdateKingdomLock(bool isGroupOpen) { }
    public void ShowStarConverterLockAnimation() { }
    public void PrepareGroupStateControls() { }
    public void PrepareStarConverterStateControls() { }
    public void PrepareIconsForStarConverter() { }
    public void PrepareIconsForMap() { }
    public void SetBarMultiplier(double multiplier) { }
    public void PrepareIconsForPath() { }
    public void UpdatePathCapsuleState(long finishCoinsReward, bool isPathFinished) { }

    // ================================================================ STATE MACHINES
    // =============================================================================================== ControlNode: itemsCounterStates
    public static class States
    {
      /// <summary>
      /// Each value is sent as an event name to a scene node's state machine, so renaming one
      /// changes the event that node receives. Several machines share a name: hideBadge, on_album
      /// and up are each sent to more than one node.
      /// </summary>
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
      public const string HideBadge = "hideBadge";
      public const string ShowBadge = "showBadge";
      public const string Off = "off";
      public const string On = "on";
      public const string OnAlbum = "on_album";
      public const string OnGroup = "on_group";
      public const string Up = "up";
      public const string SparesDisable = "spares_disable";
      public const string Spares = "spares";
      public const string SparesTimer = "spares_timer";
      public const string Info = "info";
      public const string CharInfo = "charInfo";
      public const string Static = "static";
      public const string Anim = "anim";
      public const string Menu = "menu";
      public const string AlbumLogo = "albumLogo";
      public const string GroupLogo = "groupLogo";
      public const string Shown = "shown";
    }

    public void ItemsCounterStates_Init()
    {
      // Each wrapper below sends one constant to one node's machine and returns at once.
      // PostStateMachineEventAsync is the awaitable route, which the async methods use.
      _itemsCounterStates.StateMachine.SendEvent(States.Init);
    }

    public void ItemsCounterStates_Show()
    {
      _itemsCounterStates.StateMachine.SendEvent(States.Show);
    }

    public void ItemsCounterStates_Hide()
    {
      _itemsCounterStates.StateMachine.SendEvent(States.Hide);
    }

    // =============================================================================================== ControlNode: panelBgStates
    public void PanelBgStates_Init()
    {
      // Sends the same init that ShowBgStateAndCounterAsync posts and awaits, but without waiting
      // for it.
      _panelBgStates.StateMachine.SendEvent(States.Init);
    }

    public void PanelBgStates_StaticShow()
    {
      _panelBgStates.StateMachine.SendEvent(States.StaticShow);
    }

    public void PanelBgStates_Path()
    {
      _panelBgStates.StateMachine.SendEvent(States.Path);
    }

    // =============================================================================================== ControlNode: statesCapsule
    public void StatesCapsule_AlbumCapsuleTxt()
    {
      // Every capsule mode, including album, group, path, star converter and complete, is an event
      // of this single statesCapsule machine.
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

    public void StatesCapsule_PathCapsuleTxt()
    {
      _statesCapsule.StateMachine.SendEvent(States.PathCapsuleTxt);
    }

    public void StatesCapsule_PathAminTxt()
    {
      _statesCapsule.StateMachine.SendEvent(States.PathAminTxt);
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

    public void StatesCapsule_CapsuleCompleteAllGroup()
    {
      _statesCapsule.StateMachine.SendEvent(States.CapsuleCompleteAllGroup);
    }

    public void StatesCapsule_CapsuleCompletePath()
    {
      _statesCapsule.StateMachine.SendEvent(States.CapsuleCompletePath);
    }

    public void StatesCapsule_GroupCapsuleTxtHidden()
    {
      _statesCapsule.StateMachine.SendEvent(States.GroupCapsuleTxtHidden);
    }

    public void StatesCapsule_GroupCapsuleTxtAnimHidden()
    {
      _statesCapsule.StateMachine.SendEvent(States.GroupCapsuleTxtAnimHidden);
    }

    // =============================================================================================== ControlNode: badgeRewardStates
    public void BadgeRewardStates_HideBadge()
    {
      _badgeRewardStates.StateMachine.SendEvent(States.HideBadge);
    }

    public void BadgeRewardStates_ShowBadge()
    {
      _badgeRewardStates.StateMachine.SendEvent(States.ShowBadge);
    }

    // =============================================================================================== ControlNode: multiplierBadge
    public void MultiplierBadge_Off()
    {
      _multiplierBadge.StateMachine.SendEvent(States.Off);
    }

    public void MultiplierBadge_On()
    {
      _multiplierBadge.StateMachine.SendEvent(States.On);
    }

    // =============================================================================================== ControlNode: anniversaryBadgeStates
    public void AnniversaryBadgeStates_HideBadge()
    {
      // anniversaryBadgeStates takes the same hideBadge and showBadge events as badgeRewardStates,
      // but on its own node.
      _anniversaryBadgeStates.StateMachine.SendEvent(States.HideBadge);
    }

    public void AnniversaryBadgeStates_ShowBadge()
    {
      _anniversaryBadgeStates.StateMachine.SendEvent(States.ShowBadge);
    }

    // =============================================================================================== ControlNode: closeButtonStates
    public void CloseButtonStates_OnAlbum()
    {
      // Uses the same on_album and on_group events as goToAlbumStatesContainer, and
      // SetAlbumStateLogo sends on_album to both.
      _closeButtonStates.StateMachine.SendEvent(States.OnAlbum);
    }

    public void CloseButtonStates_OnGroup()
    {
      _closeButtonStates.StateMachine.SendEvent(States.OnGroup);
    }

    // =============================================================================================== ButtonNode: xBtn
    public void XBtn_Up()
    {
      // Button nodes carry state machines too, and each of these wrappers sends up to one button.
      _xBtn.StateMachine.SendEvent(States.Up);
    }

    // =============================================================================================== ControlNode: buttonStatesContainer
    public void ButtonStatesContainer_SparesDisable()
    {
      _buttonStatesContainer.StateMachine.SendEvent(States.SparesDisable);
    }

    public void ButtonStatesContainer_Spares()
    {
      _buttonStatesContainer.StateMachine.SendEvent(States.Spares);
    }

    public void ButtonStatesContainer_SparesTimer()
    {
      // The only event that makes IsInTimerState true.
      _buttonStatesContainer.StateMachine.SendEvent(States.SparesTimer);
    }

    public void ButtonStatesContainer_Info()
    {
      _buttonStatesContainer.StateMachine.SendEvent(States.Info);
    }

    public void ButtonStatesContainer_CharInfo()
    {
      _buttonStatesContainer.StateMachine.SendEvent(States.CharInfo);
    }

    // =============================================================================================== ButtonNode: sparesButton
    public void SparesButton_Up()
    {
      _sparesButton.StateMachine.SendEvent(States.Up);
    }

    // =============================================================================================== ControlNode: starsIconAnim
    public void StarsIconAnim_Static()
    {
      _starsIconAnim.StateMachine.SendEvent(States.Static);
    }

    public void StarsIconAnim_Anim()
    {
      _starsIconAnim.StateMachine.SendEvent(States.Anim);
    }

    // =============================================================================================== ButtonNode: sparesTimer
    public void SparesTimer_Up()
    {
      _sparesTimer.StateMachine.SendEvent(States.Up);
    }

    // =============================================================================================== ButtonNode: buttonStatesContainerinfoButton
    public void ButtonStatesContainerinfoButton_Up()
    {
      _buttonStatesContainerinfoButton.StateMachine.SendEvent(States.Up);
    }

    // =============================================================================================== ButtonNode: charInfoButton
    public void CharInfoButton_Up()
    {
      _charInfoButton.StateMachine.SendEvent(States.Up);
    }

    // =============================================================================================== ControlNode: menuButtonStates
    public void MenuButtonStates_Menu()
    {
      _menuButtonStates.StateMachine.SendEvent(States.Menu);
    }

    public void MenuButtonStates_Info()
    {
      _menuButtonStates.StateMachine.SendEvent(States.Info);
    }

    // =============================================================================================== ButtonNode: menuButton
    public void MenuButton_Up()
    {
      _menuButton.StateMachine.SendEvent(States.Up);
    }

    // =============================================================================================== ButtonNode: menuButtonStatesinfoButton
    public void MenuButtonStatesinfoButton_Up()
    {
      _menuButtonStatesinfoButton.StateMachine.SendEvent(States.Up);
    }

    // =============================================================================================== ControlNode: logoStatesContainer
    public void LogoStatesContainer_AlbumLogo()
    {
      _logoStatesContainer.StateMachine.SendEvent(States.AlbumLogo);
    }

    public void LogoStatesContainer_GroupLogo()
    {
      _logoStatesContainer.StateMachine.SendEvent(States.GroupLogo);
    }

    // =============================================================================================== ControlNode: goToAlbumStatesContainer
    public void GoToAlbumStatesContainer_OnAlbum()
    {
      _goToAlbumStatesContainer.StateMachine.SendEvent(States.OnAlbum);
    }

    public void GoToAlbumStatesContainer_OnGroup()
    {
      _goToAlbumStatesContainer.StateMachine.SendEvent(States.OnGroup);
    }

    // =============================================================================================== ButtonNode: backToAlbumButton
    public void BackToAlbumButton_Up()
    {
      _backToAlbumButton.StateMachine.SendEvent(States.Up);
    }

    // =============================================================================================== ControlNode: coverStates
    public void CoverStates_Init()
    {
      _coverStates.StateMachine.SendEvent(States.Init);
    }

    /// <summary>
    /// ShowCoverAsync posts show and then shown and awaits each one; these wrappers send the same
    /// events without waiting.
    /// </summary>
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

    // ================================================================ AUTO COMPONENTS
    protected override void InitializeComponents()
    {
      // Lookups run top-down, and each FindById searches under a node assigned earlier in this
      // method. Moving a line above its parent's lookup would search from a field that has not
      // been assigned yet.
      _bg = _sceneObject.FindById<LinearLayoutGroupNode>("bg");
      _centerButton = _sceneObject.FindById<LinearLayoutGroupNode>("centerButton");
      _rightSide = _sceneObject.FindById<LinearLayoutGroupNode>("rightSide");
      _coverStates = _sceneObject.FindById<ControlNode>("coverStates");
      _itemsCounterStates = _bg.FindById<ControlNode>("itemsCounterStates");
      _panelBgStates = _bg.FindById<ControlNode>("panelBgStates");
      // The capsule is three levels deep: statesCapsuleContainer, then centerBtnStates, then
      // statesCapsule, and each level must be found before the next.
      _statesCapsuleContainer = _centerButton.FindById<BoundsLayoutElementNode>("statesCapsuleContainer");
      _closeButtonStates = _rightSide.FindById<ControlNode>("closeButtonStates");
      _buttonStatesContainer = _rightSide.FindById<ControlNode>("buttonStatesContainer");
      _menuButtonStates = _rightSide.FindById<ControlNode>("menuButtonStates");
      _holder = _rightSide.FindById<ControlNode>("holder");
      _logoStatesContainer = _rightSide.FindById<ControlNode>("logoStatesContainer");
      _goToAlbumStatesContainer = _rightSide.FindById<ControlNode>("goToAlbumStatesContainer");
      _itemsCounterMain = _itemsCounterStates.FindById<BitmapTextNode>("itemsCounterMain");
      _centerBtnStates = _statesCapsuleContainer.FindById<ControlNode>("centerBtnStates");
      _xBtn = _closeButtonStates.FindById<ButtonNode>("xBtn");
      _sparesButton = _buttonStatesContainer.FindById<ButtonNode>("sparesButton");
      _sparesTimer = _buttonStatesContainer.FindById<ButtonNode>("sparesTimer");
      _charInfoButton = _buttonStatesContainer.FindById<ButtonNode>("charInfoButton");
      _starConverterHolder = _buttonStatesContainer.FindById<ContainerNode>("starConverterHolder");
      _menuButton = _menuButtonStates.FindById<ButtonNode>("menuButton");
      _groupTxt = _logoStatesContainer.FindById<BitmapTextNode>("GroupTxt");
      _groupName = _logoStatesContainer.FindById<MultilineBitmapTextNode>("GroupName");
      _backToAlbumButton = _goToAlbumStatesContainer.FindById<ButtonNode>("backToAlbumButton");
      // Two nodes share the id infoButton; searching from different parents keeps them apart as
      // two separate fields.
      _buttonStatesContainerinfoButton = _buttonStatesContainer.FindById<ButtonNode>("infoButton");
      _menuButtonStatesinfoButton = _menuButtonStates.FindById<ButtonNode>("infoButton");
      _statesCapsule = _centerBtnStates.FindById<ControlNode>("statesCapsule");
      _starsIconAnim = _sparesButton.FindById<ControlNode>("starsIconAnim");
      _sparesCount = _sparesButton.FindById<BitmapTextNode>("sparesCount");
      _hh = _sparesTimer.FindById<BitmapTextNode>("hh");
      _mm = _sparesTimer.FindById<BitmapTextNode>("mm");
      _ss = _sparesTimer.FindById<BitmapTextNode>("ss");
      // All capsule texts, timers and badges are searched under statesCapsule, so that node must
      // be resolved first.
      _groupNameTxt = _statesCapsule.FindById<MultilineBitmapTextNode>("groupNameTxt");
      _groupNameTxtCompleted = _statesCapsule.FindById<MultilineBitmapTextNode>("groupNameTxtCompleted");
      _hoursTxt = _statesCapsule.FindById<BitmapTextNode>("hoursTxt");
      _minutesTxt = _statesCapsule.FindById<BitmapTextNode>("minutesTxt");
      _secondsTxt = _statesCapsule.FindById<BitmapTextNode>("secondsTxt");
      _rewardTxt = _statesCapsule.FindById<BitmapTextNode>("rewardTxt");
      _rewardPathTxt = _statesCapsule.FindById<BitmapTextNode>("rewardPathTxt");
      _starConverterTxt = _statesCapsule.FindById<BitmapTextNode>("starConverterTxt");
      _badgeRewardStates = _statesCapsule.FindById<ControlNode>("badgeRewardStates");
      _multiplierBadge = _statesCapsule.FindById<ControlNode>("multiplierBadge");
      _anniversaryBadgeStates = _statesCapsule.FindById<ControlNode>("anniversaryBadgeStates");
      _extraRewardIndicatorHolder = _statesCapsule.FindById<ContainerNode>("extraRewardIndicatorHolder");
      _biggerRewardTxt = _badgeRewardStates.FindById<BitmapTextNode>("biggerRewardTxt");
      _multiplier = _multiplierBadge.FindById<BitmapTextNode>("multiplier");
      // Base initialization runs only after every field here has been assigned.
      base.InitializeComponents();
    }
    /// <summary>
    /// Scene node fields, each assigned only in InitializeComponents.
    /// </summary>
    protected LinearLayoutGroupNode _bg;
    protected LinearLayoutGroupNode _centerButton;
    protected LinearLayoutGroupNode _rightSide;
    protected ControlNode _coverStates;
    protected ControlNode _itemsCounterStates;
    protected ControlNode _panelBgStates;
    protected BoundsLayoutElementNode _statesCapsuleContainer;
    protected ControlNode _closeButtonStates;
    protected ControlNode _buttonStatesContainer;
    protected ControlNode _menuButtonStates;
    protected ControlNode _holder;
    protected ControlNode _logoStatesContainer;
    protected ControlNode _goToAlbumStatesContainer;
    protected BitmapTextNode _itemsCounterMain;
    protected ControlNode _centerBtnStates;
    protected ButtonNode _xBtn;
    protected ButtonNode _sparesButton;
    protected ButtonNode _sparesTimer;
    protected ButtonNode _charInfoButton;
    protected ContainerNode _starConverterHolder;
    protected ButtonNode _menuButton;
    protected BitmapTextNode _groupTxt;
    protected MultilineBitmapTextNode _groupName;
    protected ButtonNode _backToAlbumButton;
    protected ButtonNode _buttonStatesContainerinfoButton;
    protected ButtonNode _menuButtonStatesinfoButton;
    protected ControlNode _statesCapsule;
    protected ControlNode _starsIconAnim;
    protected BitmapTextNode _sparesCount;
    protected BitmapTextNode _hh;
    protected BitmapTextNode _mm;
    protected BitmapTextNode _ss;
    protected MultilineBitmapTextNode _groupNameTxt;
    protected MultilineBitmapTextNode _groupNameTxtCompleted;
    protected BitmapTextNode _hoursTxt;
    protected BitmapTextNode _minutesTxt;
    protected BitmapTextNode _secondsTxt;
    protected BitmapTextNode _rewardTxt;
    protected BitmapTextNode _rewardPathTxt;
    protected BitmapTextNode _starConverterTxt;
    protected ControlNode _badgeRewardStates;
    protected ControlNode _multiplierBadge;
    protected ControlNode _anniversaryBadgeStates;
    protected ContainerNode _extraRewardIndicatorHolder;
    protected BitmapTextNode _biggerRewardTxt;
    protected BitmapTextNode _multiplier;
    #endregion
  }
}
