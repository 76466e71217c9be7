/*
 * Drives a top panel scene loaded from a scene resource. InitializeComponents looks up named nodes
 * into fields. OnInitialize then wires button clicks to the public events and builds three
 * RewardWithCrossout helpers. The public methods switch the panel between album, group, star
 * converter, map and mini game looks by sending named events to the nodes' state machines. Reward
 * amounts flow through the Reward and StarConverterReward setters and SetBarMultiplier into one
 * refresh that updates all three reward displays together. A few methods return awaitable tasks so
 * callers can sequence animations, while the helpers at the end send events and return nothing to
 * await.
 */
using System;
using System.Collections.Generic;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.TopPanel;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.FourKingdoms.TopPanel
{
	[SceneResource("FourKingdoms/TopPanel/topPanel.object")]
	public partial class FourKingdomsTopPanelUiControl : UiControl, IAlbumTopPanelUiControl
	{
		/// <summary>
		/// Multiplier applied to every reward shown with a crossout.
		/// </summary>
		private double _barMultiplier;
		/// <summary>
		/// Base amount shown by both the grand and the group reward displays; it is only written
		/// through the Reward setter, which also triggers the refresh.
		/// </summary>
		private long _reward;
		/// <summary>
		/// Kept as a double but cast to long when displayed, which truncates toward zero, so 12.9
		/// shows as 12.
		/// </summary>
		private double _converterReward;
		/// <summary>
		/// Each helper is built in OnInitialize from a reward text, a multiplier text, a cross line
		/// and two state callbacks. The helpers are null until then, so a reward setter or
		/// SetBarMultiplier call made earlier throws.
		/// </summary>
		private RewardWithCrossout _grandReward;
		private RewardWithCrossout _groupReward;
		private RewardWithCrossout _starConverterReward;

		/// <summary>
		/// Every node field below is assigned by InitializeComponents, using lookups scoped to an
		/// already found parent node.
		/// </summary>
		protected Monosyne.Scene.V3.Layout.LinearLayoutGroupNode _bg;
		protected Monosyne.Scene.V3.Layout.LinearLayoutGroupNode _centerButton;
		protected Monosyne.Scene.V3.Layout.LinearLayoutGroupNode _rightSide;
		protected Monosyne.Scene.V3.Layout.LinearLayoutGroupNode _barButton;
		protected Monosyne.Scene.V3.ControlNode _coverStates;
		protected Monosyne.Scene.V3.ControlNode _itemsCounterStates;
		protected Monosyne.Scene.V3.ControlNode _panelBgStates;
		protected Monosyne.Scene.V3.Layout.BoundsLayoutElementNode _statesCapsuleContainer;
		protected Monosyne.Scene.V3.ControlNode _closeButtonStates;
		protected Monosyne.Scene.V3.ControlNode _buttonStatesContainer;
		protected Monosyne.Scene.V3.Widgets.ButtonNode _menuButton;
		protected Monosyne.Scene.V3.Widgets.ButtonNode _playVideoButton;
		protected Monosyne.Scene.V3.ControlNode _holder;
		protected Monosyne.Scene.V3.ControlNode _goToAlbumStatesContainer;
		protected Monosyne.Scene.V3.ControlNode _logoStatesContainer;
		protected Monosyne.Scene.V3.Layout.BoundsLayoutElementNode _statesBarContainer;
		protected Monosyne.Scene.V3.BitmapTextNode _itemsCounterMain;
		protected Monosyne.Scene.V3.ControlNode _centerBtnStates;
		protected Monosyne.Scene.V3.Widgets.ButtonNode _xBtn;
		protected Monosyne.Scene.V3.Widgets.ButtonNode _infoButton;
		protected Monosyne.Scene.V3.Widgets.ButtonNode _sparesButton;
		protected Monosyne.Scene.V3.Widgets.ButtonNode _sparesTimer;
		protected Monosyne.Scene.V3.ContainerNode _starConverterHolder;
		protected Monosyne.Scene.V3.ControlNode _lockStates;
		protected Monosyne.Scene.V3.Widgets.ButtonNode _backToAlbumButton;
		protected Monosyne.Scene.V3.Widgets.ButtonNode _mapBtn;
		protected Monosyne.Scene.V3.ControlNode _groupIdentifier;
		protected Monosyne.Scene.V3.ControlNode _lockIcon;
		protected Monosyne.Scene.V3.BitmapTextNode _groupTxt;
		protected Monosyne.Scene.V3.ControlNode _barBtnStates;
		protected Monosyne.Scene.V3.ControlNode _statesCapsule;
		protected Monosyne.Scene.V3.ControlNode _starsIconAnim;
		protected Monosyne.Scene.V3.BitmapTextNode _sparesCount;
		protected Monosyne.Scene.V3.BitmapTextNode _hh;
		protected Monosyne.Scene.V3.BitmapTextNode _mm;
		protected Monosyne.Scene.V3.BitmapTextNode _ss;
		protected Monosyne.Scene.V3.MultilineBitmapTextNode _groupName;
		protected Monosyne.Scene.V3.ContainerNode _bar_placeholder;
		protected Monosyne.Scene.V3.MultilineBitmapTextNode _groupNameTxtCompleted;
		protected Monosyne.Scene.V3.BitmapTextNode _miniGameRewardTxt;
		protected Monosyne.Scene.V3.ControlNode _reward_states;
		protected Monosyne.Scene.V3.MultilineBitmapTextNode _groupNameTxt;
		protected Monosyne.Scene.V3.ControlNode _reward_states_group;
		protected Monosyne.Scene.V3.BitmapTextNode _starConverterTxt;
		protected Monosyne.Scene.V3.BitmapTextNode _rewardTxt;
		protected Monosyne.Scene.V3.BitmapTextNode _rewardPathTxt;
		protected Monosyne.Scene.V3.ControlNode _statesCapsuleStarConverterTxt;
		protected Monosyne.Scene.V3.ControlNode _badgeRewardStates;
		protected Monosyne.Scene.V3.ControlNode _multiplierBadge;
		protected Monosyne.Scene.V3.ControlNode _anniversaryBadgeStates;
		protected Monosyne.Scene.V3.ContainerNode _extraRewardIndicatorHolder;
		protected Monosyne.Scene.V3.ContainerNode _star_converter_reward;
		protected Monosyne.Scene.V3.BitmapTextNode _biggerRewardTxt;
		protected Monosyne.Scene.V3.BitmapTextNode _multiplier;
		protected Monosyne.Scene.V3.ContainerNode _reward_statestxt_albom_;
		protected Monosyne.Scene.V3.ContainerNode _reward_states_grouptxt_albom_;
		protected Monosyne.Scene.V3.BitmapTextNode _rewardTxtSC;
		protected Monosyne.Scene.V3.BitmapTextNode _reward_statestxt_albom_rewardTxt;
		protected Monosyne.Scene.V3.BitmapTextNode _reward_states_grouptxt_albom_rewardTxt;
		protected Monosyne.Scene.V3.BitmapTextNode _reward_statestxt_albom_txt_multiplier;
		protected Monosyne.Scene.V3.BitmapTextNode _reward_states_grouptxt_albom_txt_multiplier;
		protected Monosyne.Scene.V3.BitmapTextNode _starConverterTxtstar_converter_rewardtxt_multiplier;
		protected Monosyne.Scene.V3.NinePatchNode _reward_statestxt_albom_cross_line;
		protected Monosyne.Scene.V3.NinePatchNode _reward_states_grouptxt_albom_cross_line;
		protected Monosyne.Scene.V3.NinePatchNode _starConverterTxtstar_converter_rewardcross_line;
		
		/// <summary>
		/// Raised from the click handlers attached in OnInitialize; the null-conditional invoke
		/// makes a click with no subscriber do nothing.
		/// </summary>
		public event Action CloseButtonClicked;
		public event Action InfoButtonClicked;
		public event Action MenuButtonClicked;
		public event Action StarConverterButtonClicked;
		public event Action MapButtonClicked;
		public event Action VideoButtonClicked;
		
		public Monosyne.Game ControlGame => Game;
		
		/// <summary>
		/// These properties hand out scene nodes as container slots so other code can place content
		/// into the panel; several of them return control nodes typed as ContainerNode.
		/// </summary>
		public Monosyne.Scene.V3.ContainerNode MenuPlaceholder => _holder;

		public Monosyne.Scene.V3.ContainerNode BackgroundNode => _panelBgStates;

		public Monosyne.Scene.V3.ContainerNode CoverNode => _coverStates;

		public Monosyne.Scene.V3.ContainerNode TooltipPlaceHolder => _starConverterHolder;

		public Monosyne.Scene.V3.ContainerNode ExtraRewardIndicatorHolder => _extraRewardIndicatorHolder;
		/// <summary>
		/// Filled in OnInitialize and read by ChangeGroupNameAsync(KingdomType), which throws a
		/// NullReferenceException if it is called before initialization.
		/// </summary>
		public Dictionary<KingdomType, string> KingdomsNames { get; private set; } 
		public long NextPathCheckpointReward { get; set; }
		public void StartStarConverterIconAnimation()
		{
			StarsIconAnim_Anim();
		}

		/// <summary>
		/// Returns the task from posting the capsule event so a caller can await it;
		/// StarConverterCapsuleAnimation sends the same event without giving anything to wait on.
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

		public Monosyne.Scene.V3.ContainerNode BarButtonHolder => _bar_placeholder;

		public Monosyne.Scene.V3.ContainerNode AlbumInfoTooltipsHolder { get; }


		public FourKingdomsTopPanelUiControl(AbstractNode rootNode) : base(rootNode)
		{}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			// Both the back-to-album button and the X button raise CloseButtonClicked, so
			// subscribers cannot tell which one was pressed. These subscriptions dereference
			// fields that InitializeComponents must already have filled.
			_backToAlbumButton.Clicked += () => { CloseButtonClicked?.Invoke(); };
			_xBtn.Clicked += () => { CloseButtonClicked?.Invoke(); };
			_menuButton.Clicked += () => { MenuButtonClicked?.Invoke(); };
			_infoButton.Clicked += () => { InfoButtonClicked?.Invoke(); };
			// The spares button and the spares timer both raise StarConverterButtonClicked, so the
			// same handler runs whichever of the two is showing.
			_sparesButton.Clicked += () => { StarConverterButtonClicked?.Invoke(); };
			_sparesTimer.Clicked += () => { StarConverterButtonClicked?.Invoke(); };
			_mapBtn.Clicked += () => { MapButtonClicked?.Invoke(); };
			_playVideoButton.Clicked += () => { VideoButtonClicked?.Invoke(); };

			// Maps each kingdom to the header text that ChangeGroupNameAsync shows; a kingdom
			// missing from this map makes that method return without any change.
			KingdomsNames = new Dictionary<KingdomType, string>()
			{
				{ KingdomType.First, "EARTH KINGDOM" },
				{ KingdomType.Second, "AIR KINGDOM" },
				{ KingdomType.Third, "FIRE KINGDOM" },
				{ KingdomType.Fourth, "WATER KINGDOM" },
				{ KingdomType.StarConverter, "TAYANNA'S TEMPLE" },
			};

			// The grand and group displays share _reward and _barMultiplier, but each has its own
			// nodes and its own default and multiplier state callbacks. The callbacks are passed
			// as method groups bound to this instance.
			_grandReward = new RewardWithCrossout(
				_reward_statestxt_albom_rewardTxt,
				_reward_statestxt_albom_txt_multiplier,
				_reward_statestxt_albom_cross_line,
				RewardStates_Default,
				RewardStates_Multiplier);

			_groupReward = new RewardWithCrossout(
				_reward_states_grouptxt_albom_rewardTxt,
				_reward_states_grouptxt_albom_txt_multiplier,
				_reward_states_grouptxt_albom_cross_line,
				RewardStatesGroup_Default,
				RewardStatesGroup_Multiplier);

			// The star converter display uses its own nodes and the converter amount instead of
			// _reward.
			_starConverterReward = new RewardWithCrossout(
				_rewardTxtSC,
				_starConverterTxtstar_converter_rewardtxt_multiplier,
				_starConverterTxtstar_converter_rewardcross_line,
				StatesCapsuleStarConverterTxt_Default,
				StatesCapsuleStarConverterTxt_Multiplier);
		}

		public void SetAlbumStateLogo()
		{
			LogoStatesContainer_AlbumLogo();
			GoToAlbumStatesContainer_OnAlbum();
			CloseButtonStates_OnAlbum();
		}

		/// <summary>
		/// Both branches only change the capsule state. An incomplete album sends
		/// album_capsule_txt, the same event that UpdateMapLockState(true) sends.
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
		/// Does all of its work synchronously and always returns a completed task. The events are
		/// posted, not awaited, so the animations may still be running when the caller resumes. A
		/// token that is already cancelled skips both nodes.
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

		/// <summary>
		/// Only the capsule text changes; no capsule state is sent here.
		/// </summary>
		public void SetStarBalanceInCapsule(int starBalance)
		{
			_starConverterTxt.TextRenderer.Text = starBalance.ToCommaSeparatedString();
		}

		/// <summary>
		/// Awaits the show event before posting shown, so the two events arrive in a fixed order.
		/// If the first await throws, shown is never posted.
		/// </summary>
		public async Task ShowCoverAsync(CancellationToken cancellationToken)
		{
			await _coverStates.PostStateMachineEventAsync(States.Show, cancellationToken);
			await _coverStates.PostStateMachineEventAsync(States.Shown, cancellationToken);
		}

		/// <summary>
		/// The star converter lock is always sent unlockKingdom here. A locked star converter
		/// therefore has to be set by calling UpdateStarConverterLock(false) after this method.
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
		/// Resets the balance text to 0 before the spares capsule appears, so an old balance is not
		/// shown before SetStarBalanceInCapsule runs. The info button replaces the slot only when
		/// the spares timer is not showing.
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
			LogoStatesContainer_MapLogo();
		}

		/// <summary>
		/// Awaitable counterpart of StatesCapsule_StarsConverterCapsuleJump; both send the same
		/// event.
		/// </summary>
		public Task RunSparesJumpAnim(CancellationToken cancellationToken)
		{
			return _statesCapsule.PostStateMachineEventAsync("stars_converter_capsule_jump", cancellationToken);
		}

		/// <summary>
		/// Returns at once for a kingdom with no name, or one whose name is already shown, so no
		/// hide and show animation plays. Otherwise the text is swapped between the awaited hide
		/// and show events, while the name is out of view.
		/// </summary>
		public async Task ChangeGroupNameAsync(KingdomType kingdomType)
		{
			if (!KingdomsNames.ContainsKey(kingdomType) ||
				GroupName == KingdomsNames[kingdomType])
			{
				return;
			}

			await _groupIdentifier.PostStateMachineEventAsync("hideGroupNameAnim");
			GroupName = KingdomsNames[kingdomType];
			await _groupIdentifier.PostStateMachineEventAsync("showGroupNameAnim");
		}

		/// <summary>
		/// Follows the same hide, swap and show sequence for a ready-made name. The check uses
		/// ordinal string equality, so a change in letter case alone still animates.
		/// </summary>
		public async Task ChangeGroupNameAsync(string formattedGroupName)
		{
			if (GroupName == formattedGroupName)
			{
				return;
			}

			await _groupIdentifier.PostStateMachineEventAsync("hideGroupNameAnim");
			GroupName = formattedGroupName;
			await _groupIdentifier.PostStateMachineEventAsync("showGroupNameAnim");
		}

		/// <summary>
		/// Write-only property; the value is kept only in the text node, formatted by
		/// ToCommaSeparatedString.
		/// </summary>
		public int SparesCount
		{
			set
			{
				_sparesCount.TextRenderer.Text = value.ToCommaSeparatedString();
			}
		}

		/// <summary>
		/// Storing the amount and then refreshing updates all three displays, including the star
		/// converter one, even though only _reward changed.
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
		/// Runs the same full refresh after storing the converter amount.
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
		/// Reads back the header text node, so the value is whatever was last assigned to it. The
		/// setter skips the assignment when the text is already equal.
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
		/// The path reward only updates its text and is not combined with the bar multiplier.
		/// </summary>
		public long PathReward
		{
			set { _rewardPathTxt.TextRenderer.Text = value.ToCommaSeparatedString(); }
		}

		/// <summary>
		/// Checks the state name against the same string that ButtonStatesContainer_SparesTimer
		/// sends as an event, so those two names must stay in step.
		/// </summary>
		public bool IsInTimerState => _buttonStatesContainer.IsInState(States.SparesTimer);

		/// <summary>
		/// Hours use TotalHours truncated to an int, so days fold into hours: 1 day 2 h 5 min 9 s
		/// shows 26, 05, 09. D2 only pads to a minimum of two digits, so 100 hours or more shows
		/// three digits.
		/// </summary>
		public void StarConverterSparesTimeLeft(TimeSpan timeSpan)
		{
			_hh.TextRenderer.Text = $"{(int) timeSpan.TotalHours:D2}";
			_mm.TextRenderer.Text = $"{timeSpan.Minutes:D2}";
			_ss.TextRenderer.Text = $"{timeSpan.Seconds:D2}";
		}

		/// <summary>
		/// The capsule switches to group text before the texts are filled. Assigning Reward last
		/// also refreshes the star converter display with the converter amount already stored.
		/// </summary>
		public void SetGroupInfo(int cardCount, int collectedCardCount, string groupName, long groupReward)
		{
			StatesCapsule_GroupCapsuleTxt();
			SetGroupLogoInfo(cardCount, collectedCardCount, groupName);
			_groupNameTxt.TextRenderer.Text = groupName;
			Reward = groupReward;
		}

		public void SetCompletedGroupInfo(string groupName)
		{
			StatesCapsule_GroupCapsuleComplete();
			_groupNameTxtCompleted.TextRenderer.Text = groupName;
		}

		public void SetGroupLogoInfo(int cardCount, int collectedCardCount, string groupName)
		{
			// Text is collected over total; for example, 3 of 9 cards gives "3/9".
			_groupTxt.TextRenderer.Text = $"{collectedCardCount}/{cardCount}";
		}

		public void SetTotalItemsCount(int cardCount, int collectedCardCount)
		{
			// Uses the same collected-over-total format for the whole album counter.
			_itemsCounterMain.TextRenderer.Text = $"{collectedCardCount}/{cardCount}";
		}

		/// <summary>
		/// Restores the button visibility that SetMiniGameState changes: menu and info are shown
		/// again and the video button is hidden.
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

		public void ShowMultiplierBadgeValue(int rewardMultiplier)
		{
			// The number is written before the badge is turned on, so a value of 3 shows "3" as
			// soon as the badge appears.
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
					// Any value other than Album or Group throws instead of leaving the state
					// unchanged.
					throw new ArgumentOutOfRangeException(nameof(albumState), albumState, null);
			}
		}

		public void ShowStarConverterInfoButton()
		{
			// Leaves the timer visible while it is in its state; otherwise the slot switches to
			// the info button.
			if (!IsInTimerState)
			{
				ButtonStatesContainer_Info();
			}
		}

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

		public void SetSparesButtonState(bool isEnabled)
		{
			// When enabled, the state switches to spares only from a state other than spares_timer
			// or spares, so a running timer is not cut short and a repeated call sends nothing.
			// When disabled, spares_disable is always sent, even over a running timer.
			if (isEnabled && 
				!_buttonStatesContainer.IsInState(States.SparesTimer) && 
				!_buttonStatesContainer.IsInState(States.Spares))
			{
				ButtonStatesContainer_Spares();
			}
			else if(!isEnabled)
			{
				ButtonStatesContainer_SparesDisable();
			}
		}

		public void FinishTimerOnSparesButton()
		{
			// Only the timer state returns to spares; in any other state the call does nothing.
			if (_buttonStatesContainer.IsInState(States.SparesTimer))
			{
				ButtonStatesContainer_Spares();
			}
		}

		public void SetMiniGameState(long reward)
		{
			// Sets the whole mini game look in one pass: the video button replaces the menu
			// button, both lock nodes are unlocked and the capsule shows the mini game text.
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
			// A zero reward shows empty text and hides the info button. A reward of 1500 instead
			// shows the formatted amount and leaves the info button visible.
			_miniGameRewardTxt.TextRenderer.Text = reward == 0 ? "" : reward.ToCommaSeparatedString();
			_infoButton.Hidden = reward == 0;
		}

		public void UpdateStarConverterLock(bool isStarConverterOpened)
		{
			// Drives the _lockStates node; UpdateKingdomLock drives the separate _lockIcon node
			// with the same event names.
			if (isStarConverterOpened)
			{
				LockStates_UnlockKingdom();
			}
			else
			{
				LockStates_LockKingdom();
			}
		}

		public void UpdateKingdomLock(bool isGroupOpen)
		{
			if (isGroupOpen)
			{
				LockIcon_UnlockKingdom();
			}
			else
			{
				LockIcon_LockKingdom();
			}
		}

		public void UpdateMapLockState(bool isUnlocked)
		{
			// The unlocked case sends album_capsule_txt rather than map_unlocked_state, so the
			// capsule shows the album text.
			if (isUnlocked)
			{
				StatesCapsule_AlbumCapsuleTxt();
			}
			else
			{
				StatesCapsule_MapLockedState();
			}
		}

		/// <summary>
		/// The old value is checked before the new one is stored. The refresh runs whenever the
		/// multiplier changes; passing the same value again only stores it.
		/// </summary>
		public void SetBarMultiplier(double multiplier)
		{
			// Uses an exact double comparison. _barMultiplier starts at 0, so a first call with 0
			// only stores the value and does not refresh, while 1 against 1.0000001 counts as a
			// change.
			var dontUpdate = _barMultiplier == multiplier;
			_barMultiplier = multiplier;
			if (!dontUpdate)
			{
				UpdateRewardsWithMultiplier();
			}
		}

		private void UpdateRewardsWithMultiplier()
		{
			// Called by the Reward and StarConverterReward setters and by SetBarMultiplier; every
			// helper receives the same multiplier, and the grand and group helpers receive the
			// same base amount.
			_grandReward.SetReward(_reward, _barMultiplier);
			_groupReward.SetReward(_reward, _barMultiplier);
			_starConverterReward.SetReward((long) _converterReward, _barMultiplier);
		}

		public void PrepareIconsForPath()
		{
		}

		public void UpdatePathCapsuleState(long finishCoinsReward, bool isPathFinished)
		{
		}

		/// <summary>
		/// Each helper from here on sends one fixed event name to one node's state machine and
		/// returns nothing to await. The names repeat the constants in States, so renaming a state
		/// means changing both places.
		/// </summary>
		public void ItemsCounterStates_Hidden()
		{
			_itemsCounterStates.StateMachine.SendEvent("hidden");
		}

		public void ItemsCounterStates_Init()
		{
			_itemsCounterStates.StateMachine.SendEvent("init");
		}

		public void ItemsCounterStates_Show()
		{
			_itemsCounterStates.StateMachine.SendEvent("show");
		}

		public void ItemsCounterStates_Hide()
		{
			_itemsCounterStates.StateMachine.SendEvent("hide");
		}

		public void PanelBgStates_Init()
		{
			_panelBgStates.StateMachine.SendEvent("init");
		}

		public void PanelBgStates_StaticShow()
		{
			_panelBgStates.StateMachine.SendEvent("staticShow");
		}

		public void PanelBgStates_Path()
		{
			_panelBgStates.StateMachine.SendEvent("path");
		}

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

		public void StatesCapsule_PathAminTxt()
		{
			_statesCapsule.StateMachine.SendEvent("path_amin_txt");
		}

		public void StatesCapsule_StarsConverterSparesShow()
		{
			_statesCapsule.StateMachine.SendEvent("stars_converter_spares_show");
		}

		public void StatesCapsule_StarsConverterCapsuleAnim1()
		{
			_statesCapsule.StateMachine.SendEvent("stars_converter_capsule_anim1");
		}

		public void StatesCapsule_StarsConverterCapsuleAnim2()
		{
			_statesCapsule.StateMachine.SendEvent("stars_converter_capsule_anim2");
		}

		public void StatesCapsule_StarsConverterCapsuleJump()
		{
			_statesCapsule.StateMachine.SendEvent("stars_converter_capsule_jump");
		}

		public void StatesCapsule_CapsuleCompleteAllGroup()
		{
			_statesCapsule.StateMachine.SendEvent("capsule_complete_all_group");
		}

		public void StatesCapsule_CapsuleCompletePath()
		{
			_statesCapsule.StateMachine.SendEvent("capsule_complete_path");
		}

		public void StatesCapsule_GroupCapsuleTxtHidden()
		{
			_statesCapsule.StateMachine.SendEvent("group_capsule_txt_hidden");
		}

		public void StatesCapsule_GroupCapsuleTxtAnimHidden()
		{
			_statesCapsule.StateMachine.SendEvent("group_capsule_txt_anim_hidden");
		}

		public void StatesCapsule_MapLockedState()
		{
			_statesCapsule.StateMachine.SendEvent("map_locked_state");
		}

		public void StatesCapsule_MapUnlockedState()
		{
			_statesCapsule.StateMachine.SendEvent("map_unlocked_state");
		}

		public void StatesCapsule_MapUnlockedStateAnim()
		{
			_statesCapsule.StateMachine.SendEvent("map_unlocked_state_anim");
		}

		public void StatesCapsule_MiniGameTxt()
		{
			_statesCapsule.StateMachine.SendEvent("mini_game_txt");
		}

		public void StatesCapsule_MiniGameMemorialMode()
		{
			_statesCapsule.StateMachine.SendEvent("mini_game_memorial_mode");
		}

		public void RewardStates_Default()
		{
			_reward_states.StateMachine.SendEvent("default");
		}

		public void RewardStates_Multiplier()
		{
			_reward_states.StateMachine.SendEvent("multiplier");
		}

		public void RewardStatesGroup_Default()
		{
			_reward_states_group.StateMachine.SendEvent("default");
		}

		public void RewardStatesGroup_Multiplier()
		{
			_reward_states_group.StateMachine.SendEvent("multiplier");
		}

		public void StatesCapsuleStarConverterTxt_Default()
		{
			_statesCapsuleStarConverterTxt.StateMachine.SendEvent("default");
		}

		public void StatesCapsuleStarConverterTxt_Multiplier()
		{
			_statesCapsuleStarConverterTxt.StateMachine.SendEvent("multiplier");
		}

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

		public void AnniversaryBadgeStates_HideBadge()
		{
			_anniversaryBadgeStates.StateMachine.SendEvent("hideBadge");
		}

		public void AnniversaryBadgeStates_ShowBadge()
		{
			_anniversaryBadgeStates.StateMachine.SendEvent("showBadge");
		}

		public void CloseButtonStates_OnAlbum()
		{
			_closeButtonStates.StateMachine.SendEvent("on_album");
		}

		public void CloseButtonStates_OnGroup()
		{
			_closeButtonStates.StateMachine.SendEvent("on_group");
		}

		public void XBtn_Up()
		{
			_xBtn.StateMachine.SendEvent("up");
		}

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

		public void MenuButton_Up()
		{
			_menuButton.StateMachine.SendEvent("up");
		}

		public void PlayVideoButton_Up()
		{
			_playVideoButton.StateMachine.SendEvent("up");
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

		public void LogoStatesContainer_AlbumLogo()
		{
			_logoStatesContainer.StateMachine.SendEvent("albumLogo");
		}

		public void LogoStatesContainer_GroupLogo()
		{
			_logoStatesContainer.StateMachine.SendEvent("groupLogo");
		}

		public void LogoStatesContainer_MapLogo()
		{
			_logoStatesContainer.StateMachine.SendEvent("mapLogo");
		}

		public void LogoStatesContainer_MiniGame()
		{
			_logoStatesContainer.StateMachine.SendEvent("mini_game");
		}

		public void MapBtn_Up()
		{
			_mapBtn.StateMachine.SendEvent("up");
		}

		public void MapBtn_Dis()
		{
			_mapBtn.StateMachine.SendEvent("dis");
		}

		public void GroupIdentifier_StaticGroupNameAnim()
		{
			_groupIdentifier.StateMachine.SendEvent("staticGroupNameAnim");
		}

		public void GroupIdentifier_ShowGroupNameAnim()
		{
			_groupIdentifier.StateMachine.SendEvent("showGroupNameAnim");
		}

		public void GroupIdentifier_HideGroupNameAnim()
		{
			_groupIdentifier.StateMachine.SendEvent("hideGroupNameAnim");
		}

		public void LockIcon_UnlockKingdom()
		{
			_lockIcon.StateMachine.SendEvent("unlockKingdom");
		}

		public void LockIcon_LockKingdom()
		{
			_lockIcon.StateMachine.SendEvent("lockKingdom");
		}

		public void LockIcon_LockKingdomAnim()
		{
			_lockIcon.StateMachine.SendEvent("lockKingdomAnim");
		}

		/// <summary>
		/// ShowCoverAsync posts show and shown through PostStateMachineEventAsync instead of these
		/// helpers, so that it can wait between the two.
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

		protected override void InitializeComponents()
		{
			// Lookups run top-down so that each parent field is assigned before any child search
			// uses it. Moving a line above its parent's lookup would call FindById on a null
			// field.
			_bg = _sceneObject.FindById<Monosyne.Scene.V3.Layout.LinearLayoutGroupNode>("bg"); 
			_centerButton = _sceneObject.FindById<Monosyne.Scene.V3.Layout.LinearLayoutGroupNode>("centerButton"); 
			_rightSide = _sceneObject.FindById<Monosyne.Scene.V3.Layout.LinearLayoutGroupNode>("rightSide"); 
			_barButton = _sceneObject.FindById<Monosyne.Scene.V3.Layout.LinearLayoutGroupNode>("barButton"); 
			_coverStates = _sceneObject.FindById<Monosyne.Scene.V3.ControlNode>("coverStates"); 
			_itemsCounterStates = _bg.FindById<Monosyne.Scene.V3.ControlNode>("itemsCounterStates"); 
			_panelBgStates = _bg.FindById<Monosyne.Scene.V3.ControlNode>("panelBgStates"); 
			_statesCapsuleContainer = _centerButton.FindById<Monosyne.Scene.V3.Layout.BoundsLayoutElementNode>("statesCapsuleContainer"); 
			_closeButtonStates = _rightSide.FindById<Monosyne.Scene.V3.ControlNode>("closeButtonStates"); 
			_buttonStatesContainer = _rightSide.FindById<Monosyne.Scene.V3.ControlNode>("buttonStatesContainer"); 
			_menuButton = _rightSide.FindById<Monosyne.Scene.V3.Widgets.ButtonNode>("menuButton"); 
			_playVideoButton = _rightSide.FindById<Monosyne.Scene.V3.Widgets.ButtonNode>("playVideoButton"); 
			_holder = _rightSide.FindById<Monosyne.Scene.V3.ControlNode>("holder"); 
			_goToAlbumStatesContainer = _rightSide.FindById<Monosyne.Scene.V3.ControlNode>("goToAlbumStatesContainer"); 
			_logoStatesContainer = _rightSide.FindById<Monosyne.Scene.V3.ControlNode>("logoStatesContainer"); 
			_statesBarContainer = _barButton.FindById<Monosyne.Scene.V3.Layout.BoundsLayoutElementNode>("statesBarContainer"); 
			_itemsCounterMain = _itemsCounterStates.FindById<Monosyne.Scene.V3.BitmapTextNode>("itemsCounterMain"); 
			_centerBtnStates = _statesCapsuleContainer.FindById<Monosyne.Scene.V3.ControlNode>("centerBtnStates"); 
			_xBtn = _closeButtonStates.FindById<Monosyne.Scene.V3.Widgets.ButtonNode>("xBtn"); 
			_infoButton = _buttonStatesContainer.FindById<Monosyne.Scene.V3.Widgets.ButtonNode>("infoButton"); 
			_sparesButton = _buttonStatesContainer.FindById<Monosyne.Scene.V3.Widgets.ButtonNode>("sparesButton"); 
			_sparesTimer = _buttonStatesContainer.FindById<Monosyne.Scene.V3.Widgets.ButtonNode>("sparesTimer"); 
			_starConverterHolder = _buttonStatesContainer.FindById<Monosyne.Scene.V3.ContainerNode>("starConverterHolder"); 
			_lockStates = _buttonStatesContainer.FindById<Monosyne.Scene.V3.ControlNode>("lockStates"); 
			_backToAlbumButton = _goToAlbumStatesContainer.FindById<Monosyne.Scene.V3.Widgets.ButtonNode>("backToAlbumButton"); 
			_mapBtn = _logoStatesContainer.FindById<Monosyne.Scene.V3.Widgets.ButtonNode>("mapBtn"); 
			_groupIdentifier = _logoStatesContainer.FindById<Monosyne.Scene.V3.ControlNode>("groupIdentifier"); 
			_lockIcon = _logoStatesContainer.FindById<Monosyne.Scene.V3.ControlNode>("lockIcon"); 
			_groupTxt = _logoStatesContainer.FindById<Monosyne.Scene.V3.BitmapTextNode>("GroupTxt"); 
			_barBtnStates = _statesBarContainer.FindById<Monosyne.Scene.V3.ControlNode>("barBtnStates"); 
			_statesCapsule = _centerBtnStates.FindById<Monosyne.Scene.V3.ControlNode>("statesCapsule"); 
			_starsIconAnim = _sparesButton.FindById<Monosyne.Scene.V3.ControlNode>("starsIconAnim"); 
			_sparesCount = _sparesButton.FindById<Monosyne.Scene.V3.BitmapTextNode>("sparesCount"); 
			_hh = _sparesTimer.FindById<Monosyne.Scene.V3.BitmapTextNode>("hh"); 
			_mm = _sparesTimer.FindById<Monosyne.Scene.V3.BitmapTextNode>("mm"); 
			_ss = _sparesTimer.FindById<Monosyne.Scene.V3.BitmapTextNode>("ss"); 
			_groupName = _groupIdentifier.FindById<Monosyne.Scene.V3.MultilineBitmapTextNode>("GroupName"); 
			_bar_placeholder = _barBtnStates.FindById<Monosyne.Scene.V3.ContainerNode>("bar_placeholder"); 
			_groupNameTxtCompleted = _statesCapsule.FindById<Monosyne.Scene.V3.MultilineBitmapTextNode>("groupNameTxtCompleted"); 
			_miniGameRewardTxt = _statesCapsule.FindById<Monosyne.Scene.V3.BitmapTextNode>("miniGameRewardTxt"); 
			_reward_states = _statesCapsule.FindById<Monosyne.Scene.V3.ControlNode>("reward_states"); 
			_groupNameTxt = _statesCapsule.FindById<Monosyne.Scene.V3.MultilineBitmapTextNode>("groupNameTxt"); 
			_reward_states_group = _statesCapsule.FindById<Monosyne.Scene.V3.ControlNode>("reward_states_group"); 
			_starConverterTxt = _statesCapsule.FindById<Monosyne.Scene.V3.BitmapTextNode>("starConverterTxt"); 
			_rewardTxt = _statesCapsule.FindById<Monosyne.Scene.V3.BitmapTextNode>("rewardTxt"); 
			_rewardPathTxt = _statesCapsule.FindById<Monosyne.Scene.V3.BitmapTextNode>("rewardPathTxt"); 
			_statesCapsuleStarConverterTxt = _statesCapsule.FindById<Monosyne.Scene.V3.ControlNode>("StarConverterTxt"); 
			_badgeRewardStates = _statesCapsule.FindById<Monosyne.Scene.V3.ControlNode>("badgeRewardStates"); 
			_multiplierBadge = _statesCapsule.FindById<Monosyne.Scene.V3.ControlNode>("multiplierBadge"); 
			_anniversaryBadgeStates = _statesCapsule.FindById<Monosyne.Scene.V3.ControlNode>("anniversaryBadgeStates"); 
			_extraRewardIndicatorHolder = _statesCapsule.FindById<Monosyne.Scene.V3.ContainerNode>("extraRewardIndicatorHolder"); 
			_star_converter_reward = _statesCapsuleStarConverterTxt.FindById<Monosyne.Scene.V3.ContainerNode>("star_converter_reward"); 
			_biggerRewardTxt = _badgeRewardStates.FindById<Monosyne.Scene.V3.BitmapTextNode>("biggerRewardTxt"); 
			_multiplier = _multiplierBadge.FindById<Monosyne.Scene.V3.BitmapTextNode>("multiplier"); 
			// The ids txt_albom_, rewardTxt, txt_multiplier and cross_line appear under several
			// parents. These lookups are scoped to reward_states, reward_states_group or
			// star_converter_reward so that each returns a distinct node.
			_reward_statestxt_albom_ = _reward_states.FindById<Monosyne.Scene.V3.ContainerNode>("txt_albom_"); 
			_reward_states_grouptxt_albom_ = _reward_states_group.FindById<Monosyne.Scene.V3.ContainerNode>("txt_albom_"); 
			_rewardTxtSC = _star_converter_reward.FindById<Monosyne.Scene.V3.BitmapTextNode>("rewardTxtSC"); 
			_reward_statestxt_albom_rewardTxt = _reward_statestxt_albom_.FindById<Monosyne.Scene.V3.BitmapTextNode>("rewardTxt"); 
			_reward_states_grouptxt_albom_rewardTxt = _reward_states_grouptxt_albom_.FindById<Monosyne.Scene.V3.BitmapTextNode>("rewardTxt"); 
			_reward_statestxt_albom_txt_multiplier = _reward_statestxt_albom_.FindById<Monosyne.Scene.V3.BitmapTextNode>("txt_multiplier"); 
			_reward_states_grouptxt_albom_txt_multiplier = _reward_states_grouptxt_albom_.FindById<Monosyne.Scene.V3.BitmapTextNode>("txt_multiplier"); 
			_starConverterTxtstar_converter_rewardtxt_multiplier = _star_converter_reward.FindById<Monosyne.Scene.V3.BitmapTextNode>("txt_multiplier"); 
			_reward_statestxt_albom_cross_line = _reward_statestxt_albom_.FindById<Monosyne.Scene.V3.NinePatchNode>("cross_line"); 
			_reward_states_grouptxt_albom_cross_line = _reward_states_grouptxt_albom_.FindById<Monosyne.Scene.V3.NinePatchNode>("cross_line"); 
			_starConverterTxtstar_converter_rewardcross_line = _star_converter_reward.FindById<Monosyne.Scene.V3.NinePatchNode>("cross_line"); 
			// The base method runs only after every field has been assigned.
			base.InitializeComponents();
		}
	}
}
