/*
 * Drives the top panel of an album-style collection screen whose parts are each a scene node with
 * its own state machine. It holds no view logic of its own: callers put it into album, group,
 * star-converter or mini-game layouts by calling the Prepare, Set and Update methods. Those
 * methods send named events from States to the matching nodes and write numbers and names into
 * text nodes. Button clicks are turned into the public events. The reward texts are recomputed
 * from three fields, the base reward, the converter reward and the bar multiplier, each time any
 * one of them changes. Node fields are resolved in InitializeComponents and must be set before
 * OnInitialize and any other member touches them.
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
using Slots.Common.Components;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.LantavexJourney.TopPanel
{
    /// <summary>
    /// The attribute links this control to its scene object file. The node tree found in
    /// InitializeComponents must match the ids inside that file.
    /// </summary>
    [SceneResource("LantavexJourney/TopPanel/topPanel.object", default(SceneAspect))]
    public class LantavexJourneyTopPanelUiControl : UiControl, IAlbumTopPanelUiControl
    {
        #region SceneObject Accessors
        /// <summary>
        /// Event names posted to the node state machines. Each string has to match an event defined
        /// in the scene, or the node will not switch. Several nodes share one name: Init goes to
        /// the items counter, panel background and cover, and UnlockKingdom goes to both the lock
        /// states and the lock icon.
        /// </summary>
        public static class States
        {
            public const string Hidden = "hidden";
            public const string Init = "init";
            public const string Show = "show";
            public const string Hide = "hide";
            public const string StaticShow = "staticShow";
            public const string Path = "path";
            
            public const string AlbumCapsuleTxt = "album_capsule_txt";
            public const string AlbumAminTxt = "album_amin_txt";
            public const string GroupCapsuleTxtAnim = "group_capsule_txt_anim";
            public const string GroupCapsuleTxtStatic = "group_capsule_txt_static";
            public const string GroupCapsuleComplete = "group_capsule_complete";
            public const string StarsConverterSparesShow = "stars_converter_spares_show";
            public const string StarsConverterCapsuleAnim1 = "stars_converter_capsule_anim1";
            public const string StarsConverterCapsuleAnim2 = "stars_converter_capsule_anim2";
            public const string StarsConverterCapsuleJump = "stars_converter_capsule_jump";
            public const string CapsuleCompleteAllGroup = "capsule_complete_all_group";
            public const string MiniGameTxt = "mini_game_txt";
            public const string MiniGameMemorialMode = "mini_game_memorial_mode";
                        
            public const string Default = "default";
            public const string Multiplier = "multiplier";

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
            
            public const string AlbumLogo = "albumLogo";
            public const string GroupLogo = "groupLogo";
            
            public const string StaticGroupNameAnim = "staticGroupNameAnim";
            public const string ShowGroupNameAnim = "showGroupNameAnim";
            public const string HideGroupNameAnim = "hideGroupNameAnim";

            public const string Shown = "shown";
        }
        #endregion
        /// <summary>
        /// Raised from the button handlers wired in OnInitialize. The null-conditional invoke means
        /// a click with no subscriber does nothing. Two different buttons feed CloseButtonClicked,
        /// and two feed StarConverterButtonClicked.
        /// </summary>
        public event Action CloseButtonClicked;
        public event Action InfoButtonClicked;
        public event Action MenuButtonClicked;
        public event Action StarConverterButtonClicked;
        public event Action MapButtonClicked;
        public event Action VideoButtonClicked;
        
        /// <summary>
        /// These three values are the inputs UpdateRewardsWithMultiplier reads. Each is changed
        /// only through the Reward, StarConverterReward or SetBarMultiplier setters, and each of
        /// those redraws all three reward widgets.
        /// </summary>
        private double _barMultiplier;
        private long _reward;
        private double _converterReward;

        /// <summary>
        /// Each pairs a reward text, a multiplier text and a cross-out line with two callbacks that
        /// switch that widget's state machine between default and multiplier. They are built in
        /// OnInitialize and stay unset until it runs.
        /// </summary>
        private RewardWithCrossout _grandReward;
        private RewardWithCrossout _groupReward;
        private RewardWithCrossout _starConverterReward;
        
        /// <summary>
        /// Runs after the node fields are resolved, because every handler and reward widget here
        /// reads those fields. Each handler is attached once, so calling this again would raise
        /// each event twice per click.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            // The back-to-album button and the x button both raise CloseButtonClicked, so a
            // subscriber cannot tell which one was pressed.
            _backToAlbumButton.Clicked += () => { CloseButtonClicked?.Invoke(); };
            _xBtn.Clicked += () => { CloseButtonClicked?.Invoke(); };
            _menuButton.Clicked += () => { MenuButtonClicked?.Invoke(); };
            _infoButton.Clicked += () => { InfoButtonClicked?.Invoke(); };
            // The spares button and the spares timer button both raise StarConverterButtonClicked.
            // This keeps the converter reachable while the timer is showing in their place.
            _sparesButton.Clicked += ()=> { StarConverterButtonClicked?.Invoke(); };
            _sparesTimer.Clicked += ()=> { StarConverterButtonClicked?.Invoke(); };
            _playVideoButton.Clicked += () => { VideoButtonClicked?.Invoke(); };

            // Maps each kingdom to the label ChangeGroupNameAsync(KingdomType) shows. A kingdom
            // without an entry makes that lookup throw KeyNotFoundException.
            KingdomsNames = new Dictionary<KingdomType, string>
            {
                { KingdomType.First, "LOVE" },
                { KingdomType.Second, "POWER" },
                { KingdomType.Third, "WISDOM" },
                { KingdomType.Fourth, "RICHES" },
                { KingdomType.StarConverter, "GODLY GIFTS" },
            };
            // The three widgets get their state switches as method groups, not as events sent now.
            // The grand and group widgets are later fed the same _reward, and the star-converter
            // widget is fed _converterReward.
            _grandReward = new RewardWithCrossout(_reward_statestxt_albom_rewardTxt, _reward_statestxt_albom_txt_multiplier, _reward_statestxt_albom_cross_line, RewardStates_Default, RewardStates_Multiplier);
            _groupReward = new RewardWithCrossout(_reward_states_grouptxt_albom_rewardTxt, _reward_states_grouptxt_albom_txt_multiplier, _reward_states_grouptxt_albom_cross_line, RewardStatesGroup_Default, RewardStatesGroup_Multiplier);
            _starConverterReward = new RewardWithCrossout(_rewardTxtSC, _starConverterTxtstar_converter_rewardtxt_multiplier, _starConverterTxtstar_converter_rewardcross_line, StatesCapsuleStarConverterTxt_Default, StatesCapsuleStarConverterTxt_Multiplier);
        }

        /// <summary>
        /// Pass-through accessors that give outside code the scene nodes used as holders for menus,
        /// tooltips and bar buttons, and the background and cover nodes.
        /// </summary>
        public Game ControlGame => Game;
        public ContainerNode MenuPlaceholder => _holder;
        public ContainerNode BackgroundNode => _panelBgStates;
        public ContainerNode CoverNode => _coverStates;
        public ContainerNode TooltipPlaceHolder => _starConverterHolder;

        public ContainerNode ExtraRewardIndicatorHolder { get; }
        public Dictionary<KingdomType, string> KingdomsNames { get; private set; }

        public ContainerNode BarButtonHolder => _bar_placeholder;
        public ContainerNode AlbumInfoTooltipsHolder { get; }

        public void StartStarConverterIconAnimation()
        {
            StarsIconAnim_Anim();
        }

        /// <summary>
        /// Posts the same event as StarConverterCapsuleAnimation, but returns the post task, so a
        /// caller can await the transition or cancel it with the token.
        /// </summary>
        public Task StarConverterCapsuleAnim(CancellationToken token)
        {
            return _statesCapsule.PostStateMachineEventAsync("stars_converter_capsule_anim1", token);
        }

        public void ShowStarConverterLockAnimation()
        {
            LockStates_LockKingdomAnim();
        }

        public void SetSparesTimerState()
        {
            ButtonStatesContainer_SparesTimer();
        }

        /// <summary>
        /// Sends the event synchronously and returns without waiting for the animation. The
        /// awaitable form is StarConverterCapsuleAnim.
        /// </summary>
        public void StarConverterCapsuleAnimation()
        {
            StatesCapsule_StarsConverterCapsuleAnim1();
        }

        public void HideCoverState()
        {
            CoverStates_Hide();
        }

        public void HideItemsCounter()
        {
            ItemsCounterStates_Hide();
        }

        /// <summary>
        /// Switches the logo, the go-to-album container and the close-button container to their
        /// album states together, so the three stay consistent.
        /// </summary>
        public void SetAlbumStateLogo()
        {
            LogoStatesContainer_AlbumLogo();
            GoToAlbumStatesContainer_OnAlbum();
            CloseButtonStates_OnAlbum();
        }

        /// <summary>
        /// Chooses the capsule content from one flag. When true it sends the event that shows all
        /// groups as complete, and when false it shows the album capsule text.
        /// </summary>
        public void UpdateCapsuleState(bool isCompleted)
        {
            if (isCompleted == true)
            {
                StatesCapsule_CapsuleCompleteAllGroup();
            }
            else
            {
                StatesCapsule_AlbumCapsuleTxt();
            }
        }

        /// <summary>
        /// Does all of its work synchronously and always returns a completed task. Cancellation is
        /// checked once before any event is sent, so a cancelled token leaves both nodes untouched.
        /// With animation, Init is posted to both the background and the counter. Without it, the
        /// background is set to StaticShow and the counter to Show.
        /// </summary>
        public Task ShowBgStateAndCounterAsync(bool withInitAnimation, CancellationToken cancellationToken)
        {
            if (withInitAnimation)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    return Task.CompletedTask;
                }                
                _panelBgStates.PostStateMachineEvent(States.Init);                
                _itemsCounterStates.PostStateMachineEvent(States.Init);
            }
            else
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    return Task.CompletedTask;
                }
                PanelBgStates_StaticShow();
                ItemsCounterStates_Show();
            }
            return Task.CompletedTask;
        }
        
        public void SetStarBalanceInCapsule(int starBalance)
        {
            _starConverterTxt.TextRenderer.Text = starBalance.ToCommaSeparatedString();
        }

        /// <summary>
        /// Awaits Show and then Shown in order, so Shown is posted only after the Show transition
        /// task finishes. A cancellation during Show stops before Shown is sent.
        /// </summary>
        public async Task ShowCoverAsync(CancellationToken cancellationToken)
        {
            await _coverStates.PostStateMachineEventAsync(States.Show, cancellationToken);
            await _coverStates.PostStateMachineEventAsync(States.Shown, cancellationToken);
        }

        /// <summary>
        /// Sets up the group layout. It shows the group logo and the info button, points the
        /// go-to-album and close buttons at the group, opens the star-converter lock and hides the
        /// item counter.
        /// </summary>
        public void PrepareGroupStateControls()
        {
            LogoStatesContainer_GroupLogo();
            ButtonStatesContainer_Info();
            GoToAlbumStatesContainer_OnGroup();
            CloseButtonStates_OnGroup();
            UpdateStarConverterLock(true);
            ItemsCounterStates_Hide();
        }        
        public void PrepareStarConverterStateControls()
        {
            MultiplierBadge_Off();
            ItemsCounterStates_Hide();
            UpdateStarConverterLock(true);
        }

        /// <summary>
        /// Resets the capsule balance to 0 before sending the spares-show event, so no earlier
        /// balance is visible. The info button is shown only when the spares timer is not active.
        /// </summary>
        public void PrepareIconsForStarConverter()
        {
            LogoStatesContainer_GroupLogo();
            LockIcon_UnlockKingdom();
            GoToAlbumStatesContainer_OnGroup();
            CloseButtonStates_OnGroup();           
            ShowStarConverterInfoButton();
            ItemsCounterStates_Hide();
            SetStarBalanceInCapsule(0);
            StatesCapsule_StarsConverterSparesShow();
        }

        public void PrepareIconsForMap()
        {
            GoToAlbumStatesContainer_OnGroup();
            CloseButtonStates_OnGroup();
        }

        /// <summary>
        /// Awaitable post of the jump event. The same event also has a synchronous sender in the
        /// state-action region.
        /// </summary>
        public Task RunSparesJumpAnim(CancellationToken cancellationToken)
        {
            return _statesCapsule.PostStateMachineEventAsync("stars_converter_capsule_jump", cancellationToken);
        }
        
        /// <summary>
        /// Returns early when the label already matches, so no hide and show animation is replayed.
        /// Otherwise the text is changed only after the hide animation finishes and before the show
        /// animation starts. Example: from LOVE to POWER the old name fades out and the new one
        /// fades in. The method takes no cancellation token.
        /// </summary>
        public async Task ChangeGroupNameAsync(KingdomType kingdomType)
        {
            if (GroupName == KingdomsNames[kingdomType])
            {
                return;
            }
            await _groupIdentifier.PostStateMachineEventAsync(States.HideGroupNameAnim);
            GroupName = KingdomsNames[kingdomType];
            await _groupIdentifier.PostStateMachineEventAsync(States.ShowGroupNameAnim);
        }

        /// <summary>
        /// Same hide, swap and show sequence as the kingdom overload, but it uses the caller's
        /// string as given.
        /// </summary>
        public async Task ChangeGroupNameAsync(string formattedGroupName)
        {
            if (GroupName == formattedGroupName)
            {
                return;
            }
            await _groupIdentifier.PostStateMachineEventAsync(States.HideGroupNameAnim);
            GroupName = formattedGroupName;
            await _groupIdentifier.PostStateMachineEventAsync(States.ShowGroupNameAnim);
        }

        /// <summary>
        /// Write-only. It formats the count into the spares button text and keeps no value of its
        /// own.
        /// </summary>
        public int SparesCount
        {
            set => _sparesCount.TextRenderer.Text = value.ToCommaSeparatedString();
        }

        /// <summary>
        /// Write-only. It stores the base reward and redraws all three reward widgets, the
        /// star-converter widget included. SetGroupInfo also goes through this setter.
        /// </summary>
        public long Reward
        {
            set
            {
                _reward = value;
                UpdateRewardsWithMultiplier();
            }
        }

        /// <summary>
        /// Kept as a double but truncated to long when drawn. For example, 12.9 is passed on as 12.
        /// </summary>
        public double StarConverterReward
        {
            set
            {
                _converterReward = value;
                UpdateRewardsWithMultiplier();
            }
        }

        /// <summary>
        /// Worked cases: from 2 to 2 there is no redraw, from 2 to 3 there is a redraw, and from
        /// 0.5 to 0.5 there is a redraw every time because the old value is below 1.
        /// </summary>
        public void SetBarMultiplier(double multiplier)
        {
            // wasModified is read from the multiplier before this call replaces it, so rewards are
            // redrawn when the previous value was below 1 or differs from the new one. The field
            // starts at 0.0, so the first call always redraws.
            var wasModified = _barMultiplier < 1 || _barMultiplier != multiplier;
            _barMultiplier = multiplier;
            if (wasModified)
            {
                UpdateRewardsWithMultiplier();
            }
        }

        /// <summary>
        /// Sends the current base reward and bar multiplier to the grand and group widgets and the
        /// truncated converter reward to the star-converter widget. The three share one multiplier.
        /// </summary>
        private void UpdateRewardsWithMultiplier()
        {
            _grandReward.SetReward(_reward, _barMultiplier);
            _groupReward.SetReward(_reward, _barMultiplier);
            _starConverterReward.SetReward((long)_converterReward, _barMultiplier);
        }

        /// <summary>
        /// The getter reads straight from the text node, so the ChangeGroupNameAsync comparisons
        /// check what is on screen. The setter writes only when the text differs.
        /// </summary>
        public string GroupName
        {
            get => _groupName.TextRenderer.Text;
            set
            {
                if (_groupName.TextRenderer.Text != value)
                {
                    _groupName.TextRenderer.Text = value;
                }
            }
        }

        /// <summary>
        /// Writes the same name into the collect text and the prize text of the capsule. It is set
        /// only from SetGroupInfo.
        /// </summary>
        private string StateGroupName
        {
            set
            {
                _groupNameTxtCollect.TextRenderer.Text = value;
                _groupNameTxtPrize.TextRenderer.Text = value;
            }
        }

        public long PathReward { get; set; }

        /// <summary>
        /// The literal equals States.SparesTimer. This state check keeps the info and spares
        /// switches from replacing a running timer.
        /// </summary>
        public bool IsInTimerState => _buttonStatesContainer.IsInState("spares_timer");

        /// <summary>
        /// Hours use TotalHours cast to int, so spans over a day are not wrapped. Example: 1 day
        /// 2:05:09 shows 26, 05 and 09. Minutes and seconds use the component values, padded to two
        /// digits.
        /// </summary>
        public void StarConverterSparesTimeLeft(TimeSpan timeSpan)
        {
            _hh.TextRenderer.Text = $"{(int)timeSpan.TotalHours:D2}";
            _mm.TextRenderer.Text = $"{timeSpan.Minutes:D2}";
            _ss.TextRenderer.Text = $"{timeSpan.Seconds:D2}";
        }

        /// <summary>
        /// Switches the capsule to animated group text, then fills the counter, the capsule name
        /// texts and the reward. Setting Reward replaces _reward, which the grand widget also
        /// shows.
        /// </summary>
        public void SetGroupInfo(int cardCount, int collectedCardCount, string groupName, long groupReward)
        {
            StatesCapsule_GroupCapsuleTxtAnim();
            SetGroupLogoInfo(cardCount, collectedCardCount, groupName);
            StateGroupName = groupName;
            Reward = groupReward;
        }

        /// <summary>
        /// Switches the capsule to the group-complete state and writes the name into the
        /// completed-name text. The collect and prize texts are left unchanged.
        /// </summary>
        public void SetCompletedGroupInfo(string groupName)
        {
            StatesCapsule_GroupCapsuleComplete();
            _groupNameTxtCompleted.TextRenderer.Text = groupName;
        }

        public void SetGroupLogoInfo(int cardCount, int collectedCardCount, string groupName)
        {
            _groupTxt.TextRenderer.Text = $"{collectedCardCount}/{cardCount}";
        }

        /// <summary>
        /// Writes the album-wide counter as collected/total. Example: 7 of 20 gives 7/20.
        /// </summary>
        public void SetTotalItemsCount(int cardCount, int collectedCardCount)
        {
            _itemsCounterMain.TextRenderer.Text = $"{collectedCardCount}/{cardCount}";
        }

        /// <summary>
        /// Returns the menu and info buttons to visible and hides the video button if it was found.
        /// This is the reverse of the button changes SetMiniGameState makes.
        /// </summary>
        public void ResetMenuButtonVisibility()
        {
            _menuButton.Hidden = false;
            if (_playVideoButton != null)
            {
                _playVideoButton.Hidden = true;
            }
            _infoButton.Hidden = false;
        }

        /// <summary>
        /// Writes the number as plain digits before turning the badge on, so it appears with its
        /// value already set.
        /// </summary>
        public void ShowMultiplierBadgeValue(int rewardMultiplier)
        {
            _multiplier.TextRenderer.Text = rewardMultiplier.ToString();
            MultiplierBadge_On();
        }

        public void HideRewardBadge() => BadgeRewardStates_HideBadge();

        public void ShowRewardBadge() => BadgeRewardStates_ShowBadge();

        public void ShowConvertBadge()
        {
        }
            

        public void HideConvertBadge()
        {
        }
            

        public void ShowTopPanel()
        {
        } 

        public void HideTopPanel()
        {
        }

        public void RunSecondCapsuleAnimation()
        {
            StatesCapsule_StarsConverterCapsuleAnim2();
        }

        public void ShowBackgroundWithoutAnimation()
        {
            PanelBgStates_StaticShow();
        }

        public void ShowStarIconWithoutAnimation()
        {
            StarsIconAnim_Static();
        }

        public void SetMiniGameMemorialMode()
        {
            StatesCapsule_MiniGameMemorialMode();
        }

        /// <summary>
        /// Only Album and Group are handled. Any other value, such as an undefined cast integer,
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public void SetGoToAlbumState(GoToAlbumStates albumState)
        {
            switch (albumState)
            {
                case GoToAlbumStates.Album:
                    GoToAlbumStatesContainer_OnAlbum();
                    break;
                case GoToAlbumStates.Group:
                    GoToAlbumStatesContainer_OnGroup();
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(albumState), albumState, null);
            }
        }

        /// <summary>
        /// Skips the switch while the spares timer is shown, so a countdown is not replaced by the
        /// info button.
        /// </summary>
        public void ShowStarConverterInfoButton()
        {
            if (IsInTimerState == false)
            {
                ButtonStatesContainer_Info();
            }
        }

        public void SetMultiplierBadgeState(bool badgeVisible)
        {
            if (badgeVisible == true)
            {
                MultiplierBadge_On();
            }
            else
            {
                MultiplierBadge_Off();
            }
        }
        
        /// <summary>
        /// Enabling moves to Spares only from a state other than Spares or SparesTimer, which
        /// leaves a running timer and a redundant transition alone. Disabling always sends
        /// SparesDisable, even from the timer state.
        /// </summary>
        public void SetSparesButtonState(bool isEnabled)
        {
            if (isEnabled == true && _buttonStatesContainer.IsInState("spares_timer") == false 
                && _buttonStatesContainer.IsInState("spares") == false)
            {
                ButtonStatesContainer_Spares();
            }
            else if (isEnabled == false)
            {
                ButtonStatesContainer_SparesDisable();
            }
        }
        
        /// <summary>
        /// Moves to Spares only when the timer is the current state. In any other state the call
        /// does nothing.
        /// </summary>
        public void FinishTimerOnSparesButton()
        {
            if (_buttonStatesContainer.IsInState("spares_timer") == true)
            {
                ButtonStatesContainer_Spares();
            }
        }

        /// <summary>
        /// Sets up the mini-game layout in one pass: video button instead of menu, group-style
        /// navigation, mini-game capsule text and both locks opened. A zero reward clears the
        /// reward text and hides the info button, and a non-zero reward is shown comma-formatted
        /// with the info button visible.
        /// </summary>
        public void SetMiniGameState(long reward)
        {
            _menuButton.Hidden = true;
            _playVideoButton.Hidden = false;
            ButtonStatesContainer_Info();
            GoToAlbumStatesContainer_OnGroup();
            LogoStatesContainer_GroupLogo();
            ItemsCounterStates_Hide();
            StatesCapsule_MiniGameTxt();
            LockStates_UnlockKingdom();
            LockIcon_UnlockKingdom();
            CloseButtonStates_OnGroup();
            _miniGameRewardTxt.TextRenderer.Text = reward == 0 ? "" : reward.ToCommaSeparatedString();
            _infoButton.Hidden = reward == 0;
        }

        /// <summary>
        /// Drives _lockStates, the lock inside the button container. UpdateKingdomLock sends the
        /// same event names to the separate logo lock icon.
        /// </summary>
        public void UpdateStarConverterLock(bool isStarConverterOpened)
        {
            if (isStarConverterOpened == true)
            {
                LockStates_UnlockKingdom();    
            }
            else
            {
                LockStates_LockKingdom();    
            }
        }

        /// <summary>
        /// Controls the lock icon next to the group logo. It sends no animated variant; that event
        /// is sent only by LockIcon_LockKingdomAnim.
        /// </summary>
        public void UpdateKingdomLock(bool isGroupOpen)
        {
            if (isGroupOpen == true)
            {
                LockIcon_UnlockKingdom();    
            }
            else
            {
                LockIcon_LockKingdom();    
            }            
        }

        public void UpdateMapLockState(bool isUnlocked) { }

        public void PrepareIconsForPath() { }

        public void UpdatePathCapsuleState(long finishCoinsReward, bool isPathFinished) { }

        #region StateActions
        /// <summary>
        /// Each of these sends one event synchronously through the node's StateMachine and returns
        /// at once. The methods that await transitions use PostStateMachineEventAsync on the node.
        /// </summary>
        public void ItemsCounterStates_Hidden() => _itemsCounterStates.StateMachine.SendEvent(States.Hidden);
        public void ItemsCounterStates_Init() => _itemsCounterStates.StateMachine.SendEvent(States.Init);
        public void ItemsCounterStates_Show() => _itemsCounterStates.StateMachine.SendEvent(States.Show);
        public void ItemsCounterStates_Hide() => _itemsCounterStates.StateMachine.SendEvent(States.Hide);
        public void PanelBgStates_Init() => _panelBgStates.StateMachine.SendEvent(States.Init);
        public void PanelBgStates_StaticShow() => _panelBgStates.StateMachine.SendEvent(States.StaticShow);
        public void PanelBgStates_Path() => _panelBgStates.StateMachine.SendEvent(States.Path);
        public void StatesCapsule_AlbumCapsuleTxt() => _statesCapsule.StateMachine.SendEvent(States.AlbumCapsuleTxt);
        public void StatesCapsule_AlbumAminTxt() => _statesCapsule.StateMachine.SendEvent(States.AlbumAminTxt);
        public void StatesCapsule_GroupCapsuleTxtAnim() => _statesCapsule.StateMachine.SendEvent(States.GroupCapsuleTxtAnim);
        public void StatesCapsule_GroupCapsuleTxtStatic() => _statesCapsule.StateMachine.SendEvent(States.GroupCapsuleTxtStatic);
        public void StatesCapsule_GroupCapsuleComplete() => _statesCapsule.StateMachine.SendEvent(States.GroupCapsuleComplete);
        public void StatesCapsule_StarsConverterSparesShow() => _statesCapsule.StateMachine.SendEvent(States.StarsConverterSparesShow);
        public void StatesCapsule_StarsConverterCapsuleAnim1() => _statesCapsule.StateMachine.SendEvent(States.StarsConverterCapsuleAnim1);
        public void StatesCapsule_StarsConverterCapsuleAnim2() => _statesCapsule.StateMachine.SendEvent(States.StarsConverterCapsuleAnim2);
        public void StatesCapsule_StarsConverterCapsuleJump() => _statesCapsule.StateMachine.SendEvent(States.StarsConverterCapsuleJump);
        public void StatesCapsule_CapsuleCompleteAllGroup() => _statesCapsule.StateMachine.SendEvent(States.CapsuleCompleteAllGroup);
        public void StatesCapsule_MiniGameTxt() => _statesCapsule.StateMachine.SendEvent(States.MiniGameTxt);
        public void StatesCapsule_MiniGameMemorialMode() => _statesCapsule.StateMachine.SendEvent(States.MiniGameMemorialMode);
        public void RewardStates_Default() => _reward_states.StateMachine.SendEvent(States.Default);
        public void RewardStates_Multiplier() => _reward_states.StateMachine.SendEvent(States.Multiplier);
        public void RewardStatesGroup_Default() => _reward_states_group.StateMachine.SendEvent(States.Default);
        public void RewardStatesGroup_Multiplier() => _reward_states_group.StateMachine.SendEvent(States.Multiplier);
        public void StatesCapsuleStarConverterTxt_Default() => _statesCapsuleStarConverterTxt.StateMachine.SendEvent(States.Default);
        public void StatesCapsuleStarConverterTxt_Multiplier() => _statesCapsuleStarConverterTxt.StateMachine.SendEvent(States.Multiplier);
        public void BadgeRewardStates_HideBadge() => _badgeRewardStates.StateMachine.SendEvent(States.HideBadge);
        public void BadgeRewardStates_ShowBadge() => _badgeRewardStates.StateMachine.SendEvent(States.ShowBadge);
        public void MultiplierBadge_Off() => _multiplierBadge.StateMachine.SendEvent(States.Off);
        public void MultiplierBadge_On() => _multiplierBadge.StateMachine.SendEvent(States.On);
        public void AnniversaryBadgeStates_HideBadge() => _anniversaryBadgeStates.StateMachine.SendEvent(States.HideBadge);
        public void AnniversaryBadgeStates_ShowBadge() => _anniversaryBadgeStates.StateMachine.SendEvent(States.ShowBadge);
        public void CloseButtonStates_OnAlbum() => _closeButtonStates.StateMachine.SendEvent(States.OnAlbum);
        public void CloseButtonStates_OnGroup() => _closeButtonStates.StateMachine.SendEvent(States.OnGroup);
        public void XBtn_Up() => _xBtn.StateMachine.SendEvent(States.Up);
        public void ButtonStatesContainer_Info() => _buttonStatesContainer.StateMachine.SendEvent(States.Info);
        public void ButtonStatesContainer_Spares() => _buttonStatesContainer.StateMachine.SendEvent(States.Spares);
        public void ButtonStatesContainer_SparesTimer() => _buttonStatesContainer.StateMachine.SendEvent(States.SparesTimer);
        public void ButtonStatesContainer_SparesDisable() => _buttonStatesContainer.StateMachine.SendEvent(States.SparesDisable);
        public void InfoButton_Up() => _infoButton.StateMachine.SendEvent(States.Up);
        public void SparesButton_Up() => _sparesButton.StateMachine.SendEvent(States.Up);
        public void StarsIconAnim_Static() => _starsIconAnim.StateMachine.SendEvent(States.Static);
        public void StarsIconAnim_Anim() => _starsIconAnim.StateMachine.SendEvent(States.Anim);
        public void SparesTimer_Up() => _sparesTimer.StateMachine.SendEvent(States.Up);
        public void LockStates_UnlockKingdom() => _lockStates.StateMachine.SendEvent(States.UnlockKingdom);
        public void LockStates_LockKingdom() => _lockStates.StateMachine.SendEvent(States.LockKingdom);
        public void LockStates_LockKingdomAnim() => _lockStates.StateMachine.SendEvent(States.LockKingdomAnim);
        public void MenuButton_Up() => _menuButton.StateMachine.SendEvent(States.Up);
        public void PlayVideoButton_Up() => _playVideoButton.StateMachine.SendEvent(States.Up);
        public void GoToAlbumStatesContainer_OnAlbum() => _goToAlbumStatesContainer.StateMachine.SendEvent(States.OnAlbum);
        public void GoToAlbumStatesContainer_OnGroup() => _goToAlbumStatesContainer.StateMachine.SendEvent(States.OnGroup);
        public void BackToAlbumButton_Up() => _backToAlbumButton.StateMachine.SendEvent(States.Up);
        public void LogoStatesContainer_AlbumLogo() => _logoStatesContainer.StateMachine.SendEvent(States.AlbumLogo);
        public void LogoStatesContainer_GroupLogo() => _logoStatesContainer.StateMachine.SendEvent(States.GroupLogo);
        public void GroupIdentifier_StaticGroupNameAnim() => _groupIdentifier.StateMachine.SendEvent(States.StaticGroupNameAnim);
        public void GroupIdentifier_ShowGroupNameAnim() => _groupIdentifier.StateMachine.SendEvent(States.ShowGroupNameAnim);
        public void GroupIdentifier_HideGroupNameAnim() => _groupIdentifier.StateMachine.SendEvent(States.HideGroupNameAnim);
        public void LockIcon_UnlockKingdom() => _lockIcon.StateMachine.SendEvent(States.UnlockKingdom);
        public void LockIcon_LockKingdom() => _lockIcon.StateMachine.SendEvent(States.LockKingdom);
        public void LockIcon_LockKingdomAnim() => _lockIcon.StateMachine.SendEvent(States.LockKingdomAnim);
        public void CoverStates_Init() => _coverStates.StateMachine.SendEvent(States.Init);
        public void CoverStates_Show() => _coverStates.StateMachine.SendEvent(States.Show);
        public void CoverStates_Shown() => _coverStates.StateMachine.SendEvent(States.Shown);
        public void CoverStates_Hide() => _coverStates.StateMachine.SendEvent(States.Hide);
        #endregion
        #region SceneObject Children Accessors
        /// <summary>
        /// Filled by InitializeComponents. Protected, so subclasses can reach nodes that have no
        /// public accessor.
        /// </summary>
        protected LinearLayoutGroupNode _bg;
        protected ControlNode _itemsCounterStates;
        protected ControlNode _panelBgStates;
        protected ControlNode _coverStates;
        protected LinearLayoutGroupNode _centerButton;
        protected BoundsLayoutElementNode _statesCapsuleContainer;
        protected ControlNode _centerBtnStates;
        protected BitmapTextNode _itemsCounterMain;
        protected ControlNode _statesCapsule;
        protected MultilineBitmapTextNode _groupNameTxtCollect;
        protected MultilineBitmapTextNode _groupNameTxtCompleted;
        protected BitmapTextNode _miniGameRewardTxt;
        protected ControlNode _reward_states;
        protected ContainerNode _reward_statestxt_albom_;
        protected BitmapTextNode _reward_statestxt_albom_rewardTxt;
        protected BitmapTextNode _reward_statestxt_albom_txt_multiplier;
        protected NinePatchNode _reward_statestxt_albom_cross_line;
        protected ControlNode _reward_states_group;
        protected ContainerNode _reward_states_grouptxt_albom_;
        protected BitmapTextNode _groupNameTxtPrize;
        protected BitmapTextNode _reward_states_grouptxt_albom_rewardTxt;
        protected BitmapTextNode _reward_states_grouptxt_albom_txt_multiplier;
        protected NinePatchNode _reward_states_grouptxt_albom_cross_line;
        protected BitmapTextNode _starConverterTxt;
        protected ControlNode _statesCapsuleStarConverterTxt;
        protected ContainerNode _star_converter_reward;
        protected BitmapTextNode _rewardTxtSC;
        protected BitmapTextNode _starConverterTxtstar_converter_rewardtxt_multiplier;
        protected NinePatchNode _starConverterTxtstar_converter_rewardcross_line;
        protected ControlNode _badgeRewardStates;
        protected BitmapTextNode _biggerRewardTxt;
        protected ControlNode _multiplierBadge;
        protected BitmapTextNode _multiplier;
        protected ControlNode _anniversaryBadgeStates;
        protected LinearLayoutGroupNode _rightSide;
        protected ControlNode _closeButtonStates;
        protected ButtonNode _xBtn;
        protected ControlNode _buttonStatesContainer;
        protected ButtonNode _menuButton;
        protected ButtonNode _playVideoButton;
        protected ControlNode _holder;
        protected ButtonNode _infoButton;
        protected ButtonNode _sparesButton;
        protected ButtonNode _sparesTimer;
        protected ContainerNode _starConverterHolder;
        protected ControlNode _lockStates;
        protected ControlNode _goToAlbumStatesContainer;
        protected ButtonNode _backToAlbumButton;
        protected ControlNode _logoStatesContainer;
        protected ControlNode _groupIdentifier;
        protected MultilineBitmapTextNode _groupName;
        protected ControlNode _lockIcon;
        protected BitmapTextNode _groupTxt;
        protected LinearLayoutGroupNode _barButton;
        protected BoundsLayoutElementNode _statesBarContainer;
        protected ControlNode _barBtnStates;
        protected ContainerNode _bar_placeholder;
        protected ControlNode _starsIconAnim;
        protected BitmapTextNode _sparesCount;
        protected BitmapTextNode _hh;
        protected BitmapTextNode _mm;
        protected BitmapTextNode _ss;
        #endregion
        /// <summary>
        /// The root node is passed to the base class. The node lookups below use _sceneObject.
        /// </summary>
        public LantavexJourneyTopPanelUiControl(AbstractNode rootNode) : base(rootNode) { }
        /// <summary>
        /// Order matters, because most lookups start from a parent field assigned a few lines
        /// earlier. Top-level containers are found from _sceneObject first, then their children
        /// from them. Moving a line above its parent's lookup would search through an unset field.
        /// base.InitializeComponents runs last, after every field is set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _bg = _sceneObject.FindById<LinearLayoutGroupNode>("bg");
            _itemsCounterStates = _bg.FindById<ControlNode>("itemsCounterStates");
            _panelBgStates = _bg.FindById<ControlNode>("panelBgStates");
            _coverStates = _sceneObject.FindById<ControlNode>("coverStates");
            _centerButton = _sceneObject.FindById<LinearLayoutGroupNode>("centerButton");
            _statesCapsuleContainer = _centerButton.FindById<BoundsLayoutElementNode>("statesCapsuleContainer");
            _centerBtnStates = _statesCapsuleContainer.FindById<ControlNode>("centerBtnStates");
            _itemsCounterMain = _itemsCounterStates.FindById<BitmapTextNode>("itemsCounterMain");
            _statesCapsule = _centerBtnStates.FindById<ControlNode>("statesCapsule");
            _groupNameTxtCollect = _statesCapsule.FindById<MultilineBitmapTextNode>("groupNameTxtCollect");
            _groupNameTxtCompleted = _statesCapsule.FindById<MultilineBitmapTextNode>("groupNameTxtCompleted");
            _miniGameRewardTxt = _statesCapsule.FindById<BitmapTextNode>("miniGameRewardTxt");
            _reward_states = _statesCapsule.FindById<ControlNode>("reward_states");
            // The id txt_albom_ is used under both reward_states and reward_states_group.
            // Searching from each parent picks the right one, and the same holds for rewardTxt,
            // txt_multiplier and cross_line beneath them.
            _reward_statestxt_albom_ = _reward_states.FindById<ContainerNode>("txt_albom_");
            _reward_statestxt_albom_rewardTxt = _reward_statestxt_albom_.FindById<BitmapTextNode>("rewardTxt");
            _reward_statestxt_albom_txt_multiplier = _reward_statestxt_albom_.FindById<BitmapTextNode>("txt_multiplier");
            _reward_statestxt_albom_cross_line = _reward_statestxt_albom_.FindById<NinePatchNode>("cross_line");
            _reward_states_group = _statesCapsule.FindById<ControlNode>("reward_states_group");
            _reward_states_grouptxt_albom_ = _reward_states_group.FindById<ContainerNode>("txt_albom_");
            _groupNameTxtPrize = _reward_states_grouptxt_albom_.FindById<BitmapTextNode>("groupNameTxtPrize");
            _reward_states_grouptxt_albom_rewardTxt = _reward_states_grouptxt_albom_.FindById<BitmapTextNode>("rewardTxt");
            _reward_states_grouptxt_albom_txt_multiplier = _reward_states_grouptxt_albom_.FindById<BitmapTextNode>("txt_multiplier");
            _reward_states_grouptxt_albom_cross_line = _reward_states_grouptxt_albom_.FindById<NinePatchNode>("cross_line");
            _starConverterTxt = _statesCapsule.FindById<BitmapTextNode>("starConverterTxt");
            _statesCapsuleStarConverterTxt = _statesCapsule.FindById<ControlNode>("StarConverterTxt");
            _star_converter_reward = _statesCapsuleStarConverterTxt.FindById<ContainerNode>("star_converter_reward");
            _rewardTxtSC = _star_converter_reward.FindById<BitmapTextNode>("rewardTxtSC");
            // Third lookup of txt_multiplier and cross_line, this time scoped to
            // star_converter_reward so that the star-converter widget gets its own nodes.
            _starConverterTxtstar_converter_rewardtxt_multiplier = _star_converter_reward.FindById<BitmapTextNode>("txt_multiplier");
            _starConverterTxtstar_converter_rewardcross_line = _star_converter_reward.FindById<NinePatchNode>("cross_line");
            _badgeRewardStates = _statesCapsule.FindById<ControlNode>("badgeRewardStates");
            _biggerRewardTxt = _badgeRewardStates.FindById<BitmapTextNode>("biggerRewardTxt");
            _multiplierBadge = _statesCapsule.FindById<ControlNode>("multiplierBadge");
            _multiplier = _multiplierBadge.FindById<BitmapTextNode>("multiplier");
            _anniversaryBadgeStates = _statesCapsule.FindById<ControlNode>("anniversaryBadgeStates");
            _rightSide = _sceneObject.FindById<LinearLayoutGroupNode>("rightSide");
            _closeButtonStates = _rightSide.FindById<ControlNode>("closeButtonStates");
            _xBtn = _closeButtonStates.FindById<ButtonNode>("xBtn");
            _buttonStatesContainer = _rightSide.FindById<ControlNode>("buttonStatesContainer");
            _menuButton = _rightSide.FindById<ButtonNode>("menuButton");
            _playVideoButton = _rightSide.FindById<ButtonNode>("playVideoButton");
            _holder = _rightSide.FindById<ControlNode>("holder");
            _infoButton = _buttonStatesContainer.FindById<ButtonNode>("infoButton");
            _sparesButton = _buttonStatesContainer.FindById<ButtonNode>("sparesButton");
            _sparesTimer = _buttonStatesContainer.FindById<ButtonNode>("sparesTimer");
            _starConverterHolder = _buttonStatesContainer.FindById<ContainerNode>("starConverterHolder");
            _lockStates = _buttonStatesContainer.FindById<ControlNode>("lockStates");
            _goToAlbumStatesContainer = _rightSide.FindById<ControlNode>("goToAlbumStatesContainer");
            _backToAlbumButton = _goToAlbumStatesContainer.FindById<ButtonNode>("backToAlbumButton");
            _logoStatesContainer = _rightSide.FindById<ControlNode>("logoStatesContainer");
            _groupIdentifier = _logoStatesContainer.FindById<ControlNode>("groupIdentifier");
            _groupName = _groupIdentifier.FindById<MultilineBitmapTextNode>("GroupName");
            _lockIcon = _logoStatesContainer.FindById<ControlNode>("lockIcon");
            _groupTxt = _logoStatesContainer.FindById<BitmapTextNode>("GroupTxt");
            _barButton = _sceneObject.FindById<LinearLayoutGroupNode>("barButton");
            _statesBarContainer = _barButton.FindById<BoundsLayoutElementNode>("statesBarContainer");
            _barBtnStates = _statesBarContainer.FindById<ControlNode>("barBtnStates");
            _bar_placeholder = _barBtnStates.FindById<ContainerNode>("bar_placeholder");
            // The star icon animation and the spares count live inside the spares button. The hh,
            // mm and ss digits live inside the timer button, so each text is shown only with its
            // button.
            _starsIconAnim = _sparesButton.FindById<ControlNode>("starsIconAnim");
            _sparesCount = _sparesButton.FindById<BitmapTextNode>("sparesCount");
            _hh = _sparesTimer.FindById<BitmapTextNode>("hh");
            _mm = _sparesTimer.FindById<BitmapTextNode>("mm");
            _ss = _sparesTimer.FindById<BitmapTextNode>("ss");
            base.InitializeComponents();
        }
    }
}
