/*
 * Runs the challenge showroom popup, where two radio groups pick a rewards tab (medals or badges)
 * and a badge category. Each newly selected tab hides the current challenge container and the
 * count, then raises ChallengeTabChanged so a listener can hand in the next container through
 * SetChallengeContainer. Arrow and rewind buttons only forward clicks as events, and outside code
 * enables or disables them through the Set*State methods. Every visual change is a named event
 * sent to a scene node's state machine. OnInitialize uses the nodes that InitializeComponents
 * finds by id, so those lookups must have run first.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZALVETIA.Common.Model.UserCenter.ChallengeShowroom;
using ZALVETIA.Common.UI.UserInterface.Popups;
using ZALVETIA.Common.UserInterface.UserCenter.ChallengeShowroom;
using ZALVETIA.Common.UserInterface.Widgets.RadioButton;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Navigation;
using Slots.Common.Scene.Resources;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.ChallengeShowroom
{
    [SceneResource("ChallengeShowroom/ShowroomPopup/sceneShowroom.object")]
    public class ShowroomPopup : PopupV3Layout<Unit>, IShowroomPopup
    {
        public const bool IsPortraitOrientation = false;

        /// <summary>
        /// The loading indicator currently attached under the challenge holder; AddLoadingIndicator
        /// detaches and disposes the previous one before storing a new one.
        /// </summary>
        private ILoadingChallengeContainer _loadingContainer;

        private RadioButtonGroup<RewardsTabType> _rewardsTabButtons;
        private RadioButtonGroup<BadgesTabType> _badgesTabButtons;
        /// <summary>
        /// Once HideBadgesTab sets this, later tab switches no longer show or hide the badge
        /// category row; nothing in this class clears it.
        /// </summary>
        private bool _isBadgesTabHidden;

        /// <summary>
        /// Null until the first SetChallengeContainer call, which InitializeClickedTab checks
        /// before hiding it.
        /// </summary>
        private IRewardChallengeContainer _challengeContainer;

        /// <summary>
        /// Maps each SelectedChallengeTab string to the TextType_* method that switches the count
        /// caption, for example "Medals" to TextType_TotalMedals. A tab string missing from the map
        /// makes the indexer in SetChallengeContainer throw.
        /// </summary>
        private Dictionary<String, Action> _totalCountTypeSetters;
#pragma warning disable 0
        protected ControlNode _contentStates;
        protected ContainerNode _challengeHolder;
        protected ButtonNode _leftRewind;
        protected ButtonNode _leftNext;
        protected ButtonNode _rightRewind;
        protected ButtonNode _rightNext;
        protected ControlNode _itemsNumber;
        protected ControlNode _badgesButtons;
        protected CheckBoxNode _badgesButton;
        protected CheckBoxNode _medalsButton;
        protected ButtonNode _closeBtn;
        protected ContainerNode _textNumberHolder;
        protected CheckBoxNode _daily;
        protected CheckBoxNode _explorer;
        protected CheckBoxNode _power;
        protected CheckBoxNode _master;
        protected CheckBoxNode _special;
        protected ControlNode _textType;
        protected BitmapTextNode _textNumber;
#pragma warning restore 0

        /// <summary>
        /// Event names sent to node state machines by the FSM region methods and by RollUpPopup.
        /// </summary>
        public static class States
        {
            public const string Start = "start";
            public const string End = "end";
            public const string Dis = "dis";
            public const string Up = "up";
            public const string Init = "init";
            public const string Show = "show";
            public const string Hide = "hide";
            public const string DailyBadges = "daily_badges";
            public const string ExplorerBadges = "explorer_badges";
            public const string PowerBadges = "power_badges";
            public const string MasterBadges = "master_badges";
            public const string TotalMedals = "total_medals";
            public const string SpecialBadges = "special_badges";
        }

        public event Action NextClicked;
        public event Action PreviousClicked;
        public event Action LastClicked;
        public event Action FirstClicked;
        public event Action<RewardsTabType> RewardsTabButtonClicked;
        public event Action<BadgesTabType> BadgesTabButtonClicked;

        public event Action<string> ChallengeTabChanged;
        public event Action<string, bool> ChallengeTabShown;
        public event Action<string, int> RewardsTotalCountChanged;

        /// <summary>
        /// Gives "Medals" on the medals tab, otherwise the selected badge category name such as
        /// "Daily", and an empty string for any other value. It is the key into
        /// _totalCountTypeSetters and the payload of the tab events.
        /// </summary>
        public String SelectedChallengeTab
        {
            get
            {
                switch (_rewardsTabButtons.SelectedItem)
                {
                    case RewardsTabType.Medals:
                        return RewardsTabType.Medals.ToString();
                    case RewardsTabType.Badges:
                        return _badgesTabButtons.SelectedItem.ToString();
                    default:
                        return String.Empty;
                }
            }
        }

        public ShowroomPopup(ContainerNode rootNode)
            : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Each open resets the selection to the Badges tab with the Daily category. The lambda
            // reads the group fields when it runs, so it uses the groups created below even though
            // it is attached first.
            OnOpened += () =>
            {
                _rewardsTabButtons.SelectedItem = RewardsTabType.Badges;
                _badgesTabButtons.SelectedItem = BadgesTabType.Daily;
            };

            // ButtonClicked only forwards the clicked value outward, while SelectedButtonChanged
            // drives the panel switch in OnRewardButtonChanged.
            _rewardsTabButtons = new RadioButtonGroup<RewardsTabType>(
                0,
                new RadioButtonItem<RewardsTabType>(_medalsButton, RewardsTabType.Medals),
                new RadioButtonItem<RewardsTabType>(_badgesButton, RewardsTabType.Badges));
            _rewardsTabButtons.ButtonClicked += index => { RewardsTabButtonClicked?.Invoke(index); };
            _rewardsTabButtons.SelectedButtonChanged += OnRewardButtonChanged;

            _badgesTabButtons = new RadioButtonGroup<BadgesTabType>(
                0,
                new RadioButtonItem<BadgesTabType>(_daily, BadgesTabType.Daily),
                new RadioButtonItem<BadgesTabType>(_explorer, BadgesTabType.Explorer),
                new RadioButtonItem<BadgesTabType>(_power, BadgesTabType.Power),
                new RadioButtonItem<BadgesTabType>(_master, BadgesTabType.Master),
                new RadioButtonItem<BadgesTabType>(_special, BadgesTabType.Special));
            _badgesTabButtons.ButtonClicked += index => { BadgesTabButtonClicked?.Invoke(index); };
            _badgesTabButtons.SelectedButtonChanged += OnBadgeButtonChanged;

            // The next buttons step by one and the rewind buttons jump to the last or first item;
            // the popup only raises events and leaves the stepping to its listeners.
            _rightNext.Clicked += () => { NextClicked?.Invoke(); };
            _leftNext.Clicked += () => { PreviousClicked?.Invoke(); };
            _rightRewind.Clicked += () => { LastClicked?.Invoke(); };
            _leftRewind.Clicked += () => { FirstClicked?.Invoke(); };

            // Keys are built with ToString on the same enums that SelectedChallengeTab converts,
            // so both sides produce the same strings.
            _totalCountTypeSetters = new Dictionary<string, Action>
            {
                {RewardsTabType.Medals.ToString(), TextType_TotalMedals},
                {BadgesTabType.Daily.ToString(), TextType_DailyBadges},
                {BadgesTabType.Explorer.ToString(), TextType_ExplorerBadges},
                {BadgesTabType.Power.ToString(), TextType_PowerBadges},
                {BadgesTabType.Master.ToString(), TextType_MasterBadges},
                {BadgesTabType.Special.ToString(), TextType_SpecialBadges}
            };
        }

        /// <summary>
        /// Replaces any earlier indicator, attaches the new one under the challenge holder with
        /// draw order 1 and plays its show state.
        /// </summary>
        public void AddLoadingIndicator(ILoadingChallengeContainer loadingContainer)
        {
            RemoveLoadingIndicator();

            _loadingContainer = loadingContainer;
            _challengeHolder.AddChild(_loadingContainer.Root);
            _loadingContainer.Root.DrawOrder = 1;
            _loadingContainer.ChallengeContainer_Show();
        }

        /// <summary>
        /// Does nothing if no indicator was ever added; otherwise it detaches the root by
        /// reparenting and then disposes the indicator.
        /// </summary>
        public void RemoveLoadingIndicator()
        {
            if (_loadingContainer != null)
            {
                _challengeHolder.RemoveChild(_loadingContainer.Root, ComponentRemoveMode.ByReparent);
                _loadingContainer.Dispose();
            }
        }

        /// <summary>
        /// Hides the badge category row and, through the flag, stops later tab changes from showing
        /// it again.
        /// </summary>
        public void HideBadgesTab()
        {
            _isBadgesTabHidden = true;
            BadgesButtons_Hide();
        }

        /// <summary>
        /// The count decides what is shown. With -1, ChallengeTabShown gets false and nothing else
        /// happens. With 0, it gets true and RewardsTotalCountChanged reports 0, but the number
        /// stays hidden. With 5 on the Daily tab, the caption switches to daily badges, the number
        /// 5 is shown, and ("Daily", 5) is reported.
        /// </summary>
        public void SetChallengeContainer(IRewardChallengeContainer challengeContainer)
        {
            _challengeContainer = challengeContainer;
            // The popup passes itself in as the container's navigation and loading control before
            // the container is attached and shown.
            _challengeContainer.InitializeNavigation(this);
            _challengeHolder.AddChild(_challengeContainer.Root);
            _challengeContainer.ChallengeContainer_Show();

            var enableCountHolder = _challengeContainer.CountAchievedRewards >= 0;
            ChallengeTabShown?.Invoke(SelectedChallengeTab, enableCountHolder);
            if (_challengeContainer.CountAchievedRewards > 0)
            {
                // The caption type is set before the number, so both match the current tab when
                // ItemsNumber_Show runs.
                _totalCountTypeSetters[SelectedChallengeTab]();
                _textNumber.TextRenderer.Number = _challengeContainer.CountAchievedRewards;
                ItemsNumber_Show();
            }

            if (_challengeContainer.CountAchievedRewards >= 0)
            {
                RewardsTotalCountChanged?.Invoke(SelectedChallengeTab, _challengeContainer.CountAchievedRewards);
            }
        }

        public void SetNextState(bool isEnabled)
        {
            SetNavigationButtonState(isEnabled, _rightNext, RightNext_Up, RightNext_Dis);
        }

        public void SetPreviousState(bool isEnabled)
        {
            SetNavigationButtonState(isEnabled, _leftNext, LeftNext_Up, LeftNext_Dis);
        }

        public void SetLastState(bool isEnabled)
        {
            SetNavigationButtonState(isEnabled, _rightRewind, RightRewind_Up, RightRewind_Dis);
        }

        public void SetFirstState(bool isEnabled)
        {
            SetNavigationButtonState(isEnabled, _leftRewind, LeftRewind_Up, LeftRewind_Dis);
        }

        public void ClickNext()
        {
            NextClicked?.Invoke();
        }

        public void ClickPrevious()
        {
            PreviousClicked?.Invoke();
        }

        /// <summary>
        /// Keeps the button's Disabled flag and its visual state in step. For example, false sets
        /// Disabled to true and sends the Dis event through the given disable action.
        /// </summary>
        private void SetNavigationButtonState(bool isEnabled, ButtonNode button, Action enable, Action disable)
        {
            button.Disabled = !isEnabled;
            var navigationCommand = isEnabled ? enable : disable;
            navigationCommand();
        }

        /// <summary>
        /// Deselection callbacks are ignored, so only the newly selected tab acts. Medals hides the
        /// badge category row and Badges shows it, unless HideBadgesTab has already hidden it for
        /// good.
        /// </summary>
        private void OnRewardButtonChanged(RewardsTabType buttonIndex, bool isSelected)
        {
            if (!isSelected) return;

            switch (buttonIndex)
            {
                case RewardsTabType.Medals:
                    if (!_isBadgesTabHidden)
                    {
                        BadgesButtons_Hide();
                    }

                    InitializeClickedTab();
                    break;
                case RewardsTabType.Badges:
                    if (!_isBadgesTabHidden)
                    {
                        BadgesButtons_Show();
                    }

                    InitializeClickedTab();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Any newly selected badge category resets the displayed content the same way a rewards
        /// tab switch does.
        /// </summary>
        private void OnBadgeButtonChanged(BadgesTabType buttonIndex, bool isSelected)
        {
            if (isSelected)
            {
                InitializeClickedTab();
            }
        }

        /// <summary>
        /// Clears the current view before announcing the new tab. A shown container is hidden and
        /// loses navigation, a visible count is hidden, and then ChallengeTabChanged carries the
        /// new SelectedChallengeTab so a listener can supply the next container.
        /// </summary>
        private void InitializeClickedTab()
        {
            if (_challengeContainer != null && _challengeContainer.IsShown)
            {
                _challengeContainer.ChallengeContainer_Hide();
                _challengeContainer.DisableNavigation();
            }

            // Uses the holder's Visible flag to decide, so the hide event is only sent when a
            // count is actually on screen.
            if (_textNumberHolder.Visible)
            {
                ItemsNumber_Hide();
            }

            ChallengeTabChanged?.Invoke(SelectedChallengeTab);
        }

        /// <summary>
        /// Because this is async void, the call returns to its caller at the await, and the base
        /// close runs only after the roll-up wait finishes.
        /// </summary>
        public override async void Close()
        {
            await RollUpPopup();
            base.Close();
        }

        /// <summary>
        /// Looks up how long the end state lasts, posts the end event, and returns a wait of that
        /// length so Close can defer the base close until the animation is over.
        /// </summary>
        private Task RollUpPopup()
        {
            var durationMs = _contentStates.FindStateDuration(States.End);
            _contentStates.PostStateMachineEvent(States.End);
            return GameTimer.Wait((int) durationMs);
        }

        /// <summary>
        /// The loading indicator belongs to the popup, so it is disposed together with the popup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _loadingContainer?.Dispose();
            }

            base.Dispose(disposing);
        }

        #region FSM

        /// <summary>
        /// Each method in this region sends one constant from States to one node's state machine,
        /// with no checks on the node's current state.
        /// </summary>
        public void ContentStates_Start()
        {
            _contentStates.StateMachine.SendEvent(States.Start);
        }

        public void ContentStates_End()
        {
            _contentStates.StateMachine.SendEvent(States.End);
        }

        /// <summary>
        /// The Dis and Up pairs for the four navigation buttons are what SetNavigationButtonState
        /// passes as its disable and enable actions.
        /// </summary>
        public void LeftRewind_Dis()
        {
            _leftRewind.StateMachine.SendEvent(States.Dis);
        }

        public void LeftRewind_Up()
        {
            _leftRewind.StateMachine.SendEvent(States.Up);
        }

        public void LeftNext_Dis()
        {
            _leftNext.StateMachine.SendEvent(States.Dis);
        }

        public void LeftNext_Up()
        {
            _leftNext.StateMachine.SendEvent(States.Up);
        }

        public void RightRewind_Dis()
        {
            _rightRewind.StateMachine.SendEvent(States.Dis);
        }

        public void RightRewind_Up()
        {
            _rightRewind.StateMachine.SendEvent(States.Up);
        }

        public void RightNext_Dis()
        {
            _rightNext.StateMachine.SendEvent(States.Dis);
        }

        public void RightNext_Up()
        {
            _rightNext.StateMachine.SendEvent(States.Up);
        }

        /// <summary>
        /// Show is sent by SetChallengeContainer when the count is positive, and Hide by
        /// InitializeClickedTab when the count holder is visible.
        /// </summary>
        public void ItemsNumber_Init()
        {
            _itemsNumber.StateMachine.SendEvent(States.Init);
        }

        public void ItemsNumber_Show()
        {
            _itemsNumber.StateMachine.SendEvent(States.Show);
        }

        public void ItemsNumber_Hide()
        {
            _itemsNumber.StateMachine.SendEvent(States.Hide);
        }

        /// <summary>
        /// The TextType_* methods are reached through _totalCountTypeSetters, keyed by the current
        /// tab string.
        /// </summary>
        public void TextType_DailyBadges()
        {
            _textType.StateMachine.SendEvent(States.DailyBadges);
        }

        public void TextType_ExplorerBadges()
        {
            _textType.StateMachine.SendEvent(States.ExplorerBadges);
        }

        public void TextType_PowerBadges()
        {
            _textType.StateMachine.SendEvent(States.PowerBadges);
        }

        public void TextType_MasterBadges()
        {
            _textType.StateMachine.SendEvent(States.MasterBadges);
        }

        public void TextType_TotalMedals()
        {
            _textType.StateMachine.SendEvent(States.TotalMedals);
        }

        public void TextType_SpecialBadges()
        {
            _textType.StateMachine.SendEvent(States.SpecialBadges);
        }

        /// <summary>
        /// Show and Hide are sent from OnRewardButtonChanged, and Hide is also sent from
        /// HideBadgesTab.
        /// </summary>
        public void BadgesButtons_Init()
        {
            _badgesButtons.StateMachine.SendEvent(States.Init);
        }

        public void BadgesButtons_Show()
        {
            _badgesButtons.StateMachine.SendEvent(States.Show);
        }

        public void BadgesButtons_Hide()
        {
            _badgesButtons.StateMachine.SendEvent(States.Hide);
        }

        public void Daily_Up()
        {
            _daily.StateMachine.SendEvent(States.Up);
        }

        public void Explorer_Up()
        {
            _explorer.StateMachine.SendEvent(States.Up);
        }

        public void Power_Up()
        {
            _power.StateMachine.SendEvent(States.Up);
        }

        public void Master_Up()
        {
            _master.StateMachine.SendEvent(States.Up);
        }

        public void Special_Up()
        {
            _special.StateMachine.SendEvent(States.Up);
        }

        public void BadgesButton_Up()
        {
            _badgesButton.StateMachine.SendEvent(States.Up);
        }

        public void MedalsButton_Up()
        {
            _medalsButton.StateMachine.SendEvent(States.Up);
        }

        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent(States.Up);
        }

        /// <summary>
        /// The lookups follow the scene nesting, so each parent must be found before its children.
        /// TextNumberHolder is found inside ItemsNumber, the badge categories inside BadgesButtons,
        /// TextType inside TextNumberHolder, and TextNumber inside TextType.
        /// </summary>
        protected override void InitializeComponents()
        {
            _contentStates = _sceneObject.FindById<ControlNode>("ContentStates");
            _challengeHolder = _contentStates.FindById<ContainerNode>("ChallengeHolder");
            _leftRewind = _contentStates.FindById<ButtonNode>("LeftRewind");
            _leftNext = _contentStates.FindById<ButtonNode>("LeftNext");
            _rightRewind = _contentStates.FindById<ButtonNode>("RightRewind");
            _rightNext = _contentStates.FindById<ButtonNode>("RightNext");
            _itemsNumber = _contentStates.FindById<ControlNode>("ItemsNumber");
            _badgesButtons = _contentStates.FindById<ControlNode>("BadgesButtons");
            _badgesButton = _contentStates.FindById<CheckBoxNode>("BadgesButton");
            _medalsButton = _contentStates.FindById<CheckBoxNode>("MedalsButton");
            _closeBtn = _contentStates.FindById<ButtonNode>("CloseBtn");
            _textNumberHolder = _itemsNumber.FindById<ContainerNode>("TextNumberHolder");
            _daily = _badgesButtons.FindById<CheckBoxNode>("Daily");
            _explorer = _badgesButtons.FindById<CheckBoxNode>("Explorer");
            _power = _badgesButtons.FindById<CheckBoxNode>("Power");
            _master = _badgesButtons.FindById<CheckBoxNode>("Master");
            _special = _badgesButtons.FindById<CheckBoxNode>("Special");
            _textType = _textNumberHolder.FindById<ControlNode>("TextType");
            _textNumber = _textType.FindById<BitmapTextNode>("TextNumber");
            // The base call runs only after every field above is assigned.
            base.InitializeComponents();
        }

        #endregion
    }
}
