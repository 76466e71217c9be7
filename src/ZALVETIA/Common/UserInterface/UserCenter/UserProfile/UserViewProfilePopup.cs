/*
 * Drives a profile popup built from a scene file: it pushes profile text, flag, level and relation
 * data into scene nodes and turns user clicks into public events. Most visual changes go through
 * string events sent to per-node state machines, named by the nested States constants. The order
 * of calls matters. InitializeComponents finds the nodes first. InitializeData then builds the
 * badge scroll wrapper, wires the buttons and creates the medals view. SetShowroomState and
 * Dispose both rely on that wrapper. The showroom button's final visibility is decided only when
 * the medals view switches to its content state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALVETIA.Common.Model.UserCenter.UserProfile;
using ZALVETIA.Common.Model.Utils;
using ZALVETIA.Common.UserInterface.Popups;
using ZALVETIA.Common.UserInterface.UserCenter.UserProfile.Medals;
using ZALVETIA.Common.UserInterface.Utils;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.UserCenter.UserProfile
{
    /// <summary>
    /// Binds this popup to the scene object file whose node ids are looked up in
    /// InitializeComponents.
    /// </summary>
    [SceneResource("UserProfile/EditProfilePopups/viewProfilePopup.object")]
    public class UserViewProfilePopup : PopupV3<Unit>, IUserViewProfilePopup
    {
        /// <summary>
        /// Supplies the flag image for the CountryFlagCode setter. It is injected once through the
        /// constructor.
        /// </summary>
        private readonly ICountryFlagProvider _countryFlagProvider;
        /// <summary>
        /// Badge pages received in InitializeData. The popup disposes them in Dispose, and the
        /// first page's size sets the navigator's step.
        /// </summary>
        private IReadOnlyList<BadgesPage> _badgesPages;
        /// <summary>
        /// Created in InitializeData. SetShowroomState and Dispose read it, so neither may run
        /// before InitializeData.
        /// </summary>
        private UserProfileBadgesScrollWrapper _scrollWrapper;
        /// <summary>
        /// Set by SetShowroomState and read when the rewards content is shown. It stays false, so
        /// the showroom button stays hidden, until SetShowroomState(true) is called.
        /// </summary>
        private bool _showroomFeatureEnabled;
        /// <summary>
        /// Set from InitializeData. The showroom button is shown only when this and the showroom
        /// feature flag are both true.
        /// </summary>
        private bool _isOpenedFromLobby;

        /// <summary>
        /// Scene nodes assigned in InitializeComponents. Their ids must match the scene file, or
        /// the lookups cannot bind them.
        /// </summary>
        protected BitmapTextNode _ageTxt;
        protected ControlNode _countryFlag;
        protected MultilineBitmapTextNode _countryTxt;
        protected BitmapTextNode _genderTxt;
        protected BitmapTextNode _levelTxt;
        protected BitmapTextNode _userNameTxt;
        protected ControlNode _relationStatesContainer;
        protected ControlNode _contentStates;
        protected ControlNode _profileStatusPanel;
        protected ButtonNode _closeBtn;
        protected ButtonNode _userAvatar;
        protected ControlNode _friendType;
        protected ButtonNode _unfriendBtn;
        protected ButtonNode _relationButton;
        protected ContainerNode _preloaderPlaceholder;
        protected ContainerNode _medalPholder;
        protected BitmapTextNode _medalTxt;
        protected ProgressBarNode _legacyMedalProgress;
        protected ControlNode _contentStatesMedalTxt;
        protected WidgetNode _badgesHolders;
        protected ControlNode _navigationsContainer;
        protected ButtonNode _showroomBtn;
        protected ControlNode _showroomTooltip;
        protected ContainerNode _mainAvatarPlaceholder;
        protected BitmapTextNode _legacyMedalProgressValueTxt;
        protected ButtonNode _prevtBtn;
        protected ButtonNode _nextBtn;
        protected ControlNode _pages;

        /// <summary>
        /// Raised only when the relation button is clicked while the relation container is in the
        /// UpAddMe state.
        /// </summary>
        public event Action OnAddMeClicked;

        /// <summary>
        /// Raised directly by the unfriend button, with no check of the relation state.
        /// </summary>
        public event Action OnUnFriendClicked;

        /// <summary>
        /// Raised by the showroom button. The button's Up/Dis state and Hidden flag decide whether
        /// it can be used at all.
        /// </summary>
        public event Action OnShowroomClicked;

        /// <summary>
        /// Built at the end of InitializeData and null before it. It receives callbacks that switch
        /// the content area between loader, content, no-connection and no-medals states.
        /// </summary>
        public UserMedalsContainerView MedalsContainerView { get; private set; }

        public ContainerNode AvatarPlaceholder => _mainAvatarPlaceholder;

        public string UserNameText
        {
            get => _userNameTxt.TextRenderer.Text;
            set => _userNameTxt.TextRenderer.Text = value;
        }

        public string CountryLabel
        {
            // Write-only setters like this one only push text into nodes, so the popup keeps no
            // copy of the value.
            set => _countryTxt.TextRenderer.Text = value;
        }

        public string CountryFlagCode
        {
            // Hands the flag node and code to the provider, which replaces the flag image.
            // Whatever the call returns is discarded, so the setter does not wait for it.
            set => _countryFlagProvider.ReplaceCountryFlagAsync(_countryFlag, value);
        }

        public string GenderLabel
        {
            set => _genderTxt.TextRenderer.Text = value;
        }

        public string DataTimeLabel
        {
            // Despite the property name, this writes into the age text node.
            set => _ageTxt.TextRenderer.Text = value;
        }

        public string ProfileStatus
        {
            // Posts the raw string as a state event to the status panel, so the value must be one
            // of that panel's state ids. It goes through PostStateMachineEvent rather than the
            // StateMachine.SendEvent path the generated helpers use.
            set { _profileStatusPanel.PostStateMachineEvent(value); }
        }

        public string LevelLabel
        {
            get => _levelTxt.TextRenderer.Text;
            set => _levelTxt.TextRenderer.Text = value;
        }

        public bool LevelHidden
        {
            // Hiding only the level node keeps its text, so LevelLabel still returns the last
            // value written.
            set => _levelTxt.Hidden = value;
        }

        public UserRelationType UserRelationType
        {
            set
            {
                // Maps each relation value to one relation-container state. Any value not listed,
                // including one added to the enum later, falls back to the empty state.
                switch (value)
                {
                    case UserRelationType.Friend:
                        RelationStatesContainer_UpFriends();
                        break;

                    case UserRelationType.NoRelation:
                        RelationStatesContainer_UpAddMe();
                        break;

                    case UserRelationType.PendingFriend:
                        RelationStatesContainer_Pending();
                        break;

                    case UserRelationType.AddMeDisabled:
                        RelationStatesContainer_DisAddMe();
                        break;

                    case UserRelationType.UnFriendDisabled:
                        RelationStatesContainer_DisUnfriend();
                        break;

                    case UserRelationType.Limited:
                        RelationStatesContainer_Limited();
                        break;

                    default:
                        RelationStatesContainer_Empty();
                        break;
                }

                // The showroom button is enabled only for friends. For example, PendingFriend puts
                // the container into Pending and the button into Dis.
                if (value == UserRelationType.Friend)
                {
                    ShowroomBtn_Up();
                }
                else
                {
                    ShowroomBtn_Dis();
                }

            }
        }

        /// <summary>
        /// Flips the tooltip between shown and hidden based on its active state. If that state is
        /// neither Hide nor Show, the call does nothing.
        /// </summary>
        public void ToggleShowroomUnavailableTooltip()
        {
            if (_showroomTooltip.GetActiveStateId() == States.Hide)
            {
                ShowroomTooltip_Show();
            }
            else if (_showroomTooltip.GetActiveStateId() == States.Show)
            {
                ShowroomTooltip_Hide();
            }
        }

        public FriendType FriendSourceType
        {
            set
            {
                // Two known sources get their own friend-type state. Every other value, including
                // none, falls to the Disable state.
                switch (value)
                {
                    case FriendType.Lantavex:
                        FriendType_LantavexCasino();
                        break;
                    case FriendType.Facebook:
                        FriendType_Facebook();
                        break;
                    default:
                        FriendType_Disable();
                        break;
                }
            }
        }

        /// <summary>
        /// Only stores the flag provider. Scene nodes are bound later, in InitializeComponents.
        /// </summary>
        public UserViewProfilePopup(ContainerNode rootNode, ICountryFlagProvider countryFlagProvider)
            : base(rootNode)
        {
            _countryFlagProvider = countryFlagProvider;
        }

        /// <summary>
        /// Must run after InitializeComponents, because it subscribes to and hands out the node
        /// fields. It indexes _badgesPages[0], so an empty list throws. Each call builds a new
        /// scroll wrapper and navigator and adds the click handlers again, so a second call leaves
        /// the earlier handlers attached as well.
        /// </summary>
        public void InitializeData(IReadOnlyList<BadgesPage> badgesPages, bool isOpenedFromLobby)
        {
            _badgesPages = badgesPages;
            _isOpenedFromLobby = isOpenedFromLobby;

            // The wrapper must exist before the navigator is built, because the navigator scrolls
            // the wrapper's ScrollArea.
            CreateScrollWrapper();

            // The navigator's page size comes from the first page's bounding rect. The lambdas
            // below capture this local navigator, which is not kept in a field.
            var scrollMoveNavigator = new ScrollPagesMoveNavigatorV3(this, _scrollWrapper.ScrollArea, _badgesPages[0].BoundingRect.Size(), ScrollMoveType.One);

            // The relation button's effect depends on the container's current state, so it goes
            // through OnRelationButtonClicked rather than raising an event directly.
            _relationButton.Clicked += OnRelationButtonClicked;
            _unfriendBtn.Clicked += () =>
            {
                OnUnFriendClicked?.Invoke();
            };

            // The arrows move the captured navigator one page at a time. They pass
            // ScrollMoveType.None here, while the navigator was constructed with
            // ScrollMoveType.One.
            _nextBtn.Clicked += () =>
            {
                scrollMoveNavigator.GoToNext(ScrollMoveType.None);
            };
            _prevtBtn.Clicked += () =>
            {
                scrollMoveNavigator.GoToPrevious(ScrollMoveType.None);
            };

            _showroomBtn.Clicked += () => OnShowroomClicked?.Invoke();

            // Starts hidden. The node is passed to the legacy medal view below, which can show it
            // later.
            _legacyMedalProgressValueTxt.Hidden = true;

            // The legacy medal view gets the progress bar, text, value text and placeholder, plus
            // two callbacks that switch the medal caption between the FirstMedal and NextMedal
            // states.
            var legacyMedalsView = new UserLegacyMedalView(_legacyMedalProgress, _medalTxt,
              _legacyMedalProgressValueTxt, _medalPholder,
              ContentStatesMedalTxt_FirstMedal, ContentStatesMedalTxt_NextMedal);
            // The medals view drives the content area only through the four callbacks. It gets
            // ShowRewardsContent rather than ContentStates_Content, so the showroom visibility is
            // settled each time content appears.
            MedalsContainerView = new UserMedalsContainerView(legacyMedalsView, _scrollWrapper, new[] { _preloaderPlaceholder },
                ContentStates_Loader, ShowRewardsContent, ContentStates_NoConnection, ContentStates_NoMedals);
        }

        /// <summary>
        /// Cycles through the relation states. Friends opens the unfriend panel, an open unfriend
        /// panel closes it, and add-me raises OnAddMeClicked. Pending, limited, disabled, empty and
        /// Down* states are ignored.
        /// </summary>
        private void OnRelationButtonClicked()
        {
            if (_relationStatesContainer.GetCurrentStateId() == States.UpFriends)
            {
                RelationStatesContainer_UnfriendShow();
            }
            else if (_relationStatesContainer.GetCurrentStateId() == States.UpUnfriend)
            {
                RelationStatesContainer_UnfriendHide();
            }
            else if (_relationStatesContainer.GetCurrentStateId() == States.UpAddMe)
            {
                OnAddMeClicked?.Invoke();
            }
        }


        /// <summary>
        /// Shows the medals content and then sets the showroom button's Hidden flag. The button
        /// stays hidden unless the feature flag and the lobby flag are both true. For example,
        /// feature on but opened elsewhere gives Hidden = true.
        /// </summary>
        private void ShowRewardsContent()
        {
            ContentStates_Content();

            _showroomBtn.Hidden = !_showroomFeatureEnabled || !_isOpenedFromLobby;
        }

        /// <summary>
        /// Content width is the sum of all page widths and the height is 0. For example, three
        /// pages each 500 wide give a scroll size of 1500 by 0.
        /// </summary>
        private void CreateScrollWrapper()
        {
            _scrollWrapper = new UserProfileBadgesScrollWrapper(_badgesPages, _badgesHolders, Game, new Size(_badgesPages.Sum(x => x.BoundingRect.Size().Width), 0), this);
        }

        /// <summary>
        /// Needs the scroll wrapper, so it must follow InitializeData. It stores the flag, which
        /// ShowRewardsContent reads when content is shown. Disabling the flag only stores false and
        /// leaves the navigation nodes and scroll area as they were.
        /// </summary>
        public void SetShowroomState(bool isEnabled)
        {
            _showroomFeatureEnabled = isEnabled;

            if (!isEnabled)
                return;

            // With the showroom enabled, paging is removed: the arrows and page indicator are
            // hidden and the scroll area stops taking input.
            _prevtBtn.Hidden = true;
            _nextBtn.Hidden = true;
            _pages.Hidden = true;
            _scrollWrapper.ScrollArea.Disabled = true;
        }

        /// <summary>
        /// Despite the name, this switches between the enabled and disabled button states rather
        /// than toggling Hidden.
        /// </summary>
        public void SetNextBtnVisible(bool isVisible)
        {
            if (isVisible)
            {
                NextBtn_Up();
            }
            else
            {
                NextBtn_Dis();
            }
        }

        /// <summary>
        /// Same enabled/disabled switch as SetNextBtnVisible, applied to the previous-page button.
        /// </summary>
        public void SetPrevBtnVisible(bool isVisible)
        {
            if (isVisible)
            {
                PrevtBtn_Up();
            }
            else
            {
                PrevtBtn_Dis();
            }
        }

        /// <summary>
        /// The page indicator has states for only two pages. Any page number other than 0 or 1
        /// leaves it unchanged.
        /// </summary>
        public void SetPage(int pageNumber)
        {
            switch (pageNumber)
            {
                case 0:
                    Pages_Page0();
                    break;
                case 1:
                    Pages_Page1();
                    break;

            }
        }

        /// <summary>
        /// On explicit disposal, the popup disposes the scroll wrapper and every badge page it
        /// received. Both fields are set only in InitializeData. The base class is disposed last,
        /// whatever the value of disposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                _scrollWrapper.Dispose();

                foreach (var node in _badgesPages)
                {
                    node.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region GeneratedCode
        /// <summary>
        /// Event names sent to the node state machines. Each value must match a state id in the
        /// scene file exactly, including case. For example, "Pending" is capitalised while
        /// "upAddMe" is not. Several constants, such as Up, Dis, Show and Hide, are shared by
        /// different nodes.
        /// </summary>
        public static class States
        {
            public const string Empty = "empty";
            public const string UpAddMe = "upAddMe";
            public const string DownAddMe = "downAddMe";
            public const string DisAddMe = "disAddMe";
            public const string Pending = "Pending";
            public const string UpFriends = "upFriends";
            public const string DownFriends = "downFriends";
            public const string UnfriendShow = "UnfriendShow";
            public const string UpUnfriend = "upUnfriend";
            public const string DownUnfriend = "downUnfriend";
            public const string DisUnfriend = "disUnfriend";
            public const string UnfriendHide = "UnfriendHide";
            public const string Limited = "limited";
            public const string Up = "up";
            public const string Loader = "loader";
            public const string NoConnection = "no_connection";
            public const string NoMedals = "no_medals";
            public const string Content = "content";
            public const string FirstMedal = "FirstMedal";
            public const string NextMedal = "NextMedal";
            public const string Show = "show";
            public const string Hide = "hide";
            public const string Dis = "dis";
            public const string Page0 = "page0";
            public const string Page1 = "page1";
            public const string X01 = "x01";
            public const string X02 = "x02";
            public const string X03 = "x03";
            public const string X04 = "x04";
            public const string X05 = "x05";
            public const string Disable = "Disable";
            public const string Facebook = "Facebook";
            public const string LantavexCasino = "LantavexCasino";
        }

        /// <summary>
        /// Each helper below sends one constant to one node's state machine. They are public, so
        /// callers can drive a state directly without going through the property setters.
        /// </summary>
        public void RelationStatesContainer_Empty()
        {
            _relationStatesContainer.StateMachine.SendEvent(States.Empty);
        }

        public void RelationStatesContainer_UpAddMe()
        {
            _relationStatesContainer.StateMachine.SendEvent(States.UpAddMe);
        }

        public void RelationStatesContainer_DownAddMe()
        {
            _relationStatesContainer.StateMachine.SendEvent(States.DownAddMe);
        }

        public void RelationStatesContainer_DisAddMe()
        {
            _relationStatesContainer.StateMachine.SendEvent(States.DisAddMe);
        }

        public void RelationStatesContainer_Pending()
        {
            _relationStatesContainer.StateMachine.SendEvent(States.Pending);
        }

        public void RelationStatesContainer_UpFriends()
        {
            _relationStatesContainer.StateMachine.SendEvent(States.UpFriends);
        }

        public void RelationStatesContainer_DownFriends()
        {
            _relationStatesContainer.StateMachine.SendEvent(States.DownFriends);
        }

        /// <summary>
        /// Opening the unfriend panel. OnRelationButtonClicked later checks for UpUnfriend rather
        /// than UnfriendShow to decide when to close it.
        /// </summary>
        public void RelationStatesContainer_UnfriendShow()
        {
            _relationStatesContainer.StateMachine.SendEvent(States.UnfriendShow);
        }

        public void RelationStatesContainer_UpUnfriend()
        {
            _relationStatesContainer.StateMachine.SendEvent(States.UpUnfriend);
        }

        public void RelationStatesContainer_DownUnfriend()
        {
            _relationStatesContainer.StateMachine.SendEvent(States.DownUnfriend);
        }

        public void RelationStatesContainer_DisUnfriend()
        {
            _relationStatesContainer.StateMachine.SendEvent(States.DisUnfriend);
        }

        public void RelationStatesContainer_UnfriendHide()
        {
            _relationStatesContainer.StateMachine.SendEvent(States.UnfriendHide);
        }

        public void RelationStatesContainer_Limited()
        {
            _relationStatesContainer.StateMachine.SendEvent(States.Limited);
        }

        public void UnfriendBtn_Up()
        {
            _unfriendBtn.StateMachine.SendEvent(States.Up);
        }

        public void RelationButton_Up()
        {
            _relationButton.StateMachine.SendEvent(States.Up);
        }

        /// <summary>
        /// The content-state helpers are passed as callbacks into UserMedalsContainerView, which
        /// decides when each one fires.
        /// </summary>
        public void ContentStates_Loader()
        {
            _contentStates.StateMachine.SendEvent(States.Loader);
        }

        public void ContentStates_NoConnection()
        {
            _contentStates.StateMachine.SendEvent(States.NoConnection);
        }

        public void ContentStates_NoMedals()
        {
            _contentStates.StateMachine.SendEvent(States.NoMedals);
        }

        public void ContentStates_Content()
        {
            _contentStates.StateMachine.SendEvent(States.Content);
        }

        /// <summary>
        /// Passed to the legacy medal view, which chooses between the first-medal and next-medal
        /// captions.
        /// </summary>
        public void ContentStatesMedalTxt_FirstMedal()
        {
            _contentStatesMedalTxt.StateMachine.SendEvent(States.FirstMedal);
        }

        public void ContentStatesMedalTxt_NextMedal()
        {
            _contentStatesMedalTxt.StateMachine.SendEvent(States.NextMedal);
        }

        /// <summary>
        /// Nothing in this class calls the navigation show and hide helpers. Visibility of the
        /// arrows here is set through Hidden in SetShowroomState.
        /// </summary>
        public void NavigationsContainer_Show()
        {
            _navigationsContainer.StateMachine.SendEvent(States.Show);
        }

        public void NavigationsContainer_Hide()
        {
            _navigationsContainer.StateMachine.SendEvent(States.Hide);
        }

        public void PrevtBtn_Up()
        {
            _prevtBtn.StateMachine.SendEvent(States.Up);
        }

        public void PrevtBtn_Dis()
        {
            _prevtBtn.StateMachine.SendEvent(States.Dis);
        }

        public void NextBtn_Up()
        {
            _nextBtn.StateMachine.SendEvent(States.Up);
        }

        public void NextBtn_Dis()
        {
            _nextBtn.StateMachine.SendEvent(States.Dis);
        }

        /// <summary>
        /// Used by SetPage, which maps page numbers 0 and 1 onto these two states.
        /// </summary>
        public void Pages_Page0()
        {
            _pages.StateMachine.SendEvent(States.Page0);
        }

        public void Pages_Page1()
        {
            _pages.StateMachine.SendEvent(States.Page1);
        }

        /// <summary>
        /// Driven by the UserRelationType setter. This state is separate from the Hidden flag set
        /// in ShowRewardsContent, so the button must pass both checks to be usable.
        /// </summary>
        public void ShowroomBtn_Up()
        {
            _showroomBtn.StateMachine.SendEvent(States.Up);
        }

        public void ShowroomBtn_Dis()
        {
            _showroomBtn.StateMachine.SendEvent(States.Dis);
        }


        /// <summary>
        /// Used by ToggleShowroomUnavailableTooltip, which reads the active state before choosing
        /// which of these to send.
        /// </summary>
        public void ShowroomTooltip_Hide()
        {
            _showroomTooltip.StateMachine.SendEvent(States.Hide);
        }

        public void ShowroomTooltip_Show()
        {
            _showroomTooltip.StateMachine.SendEvent(States.Show);
        }


        /// <summary>
        /// Sends the fixed status-panel events. The ProfileStatus setter can post these or any
        /// other string directly.
        /// </summary>
        public void ProfileStatusPanel_X01()
        {
            _profileStatusPanel.StateMachine.SendEvent(States.X01);
        }

        public void ProfileStatusPanel_X02()
        {
            _profileStatusPanel.StateMachine.SendEvent(States.X02);
        }

        public void ProfileStatusPanel_X03()
        {
            _profileStatusPanel.StateMachine.SendEvent(States.X03);
        }

        public void ProfileStatusPanel_X04()
        {
            _profileStatusPanel.StateMachine.SendEvent(States.X04);
        }

        public void ProfileStatusPanel_X05()
        {
            _profileStatusPanel.StateMachine.SendEvent(States.X05);
        }


        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent(States.Up);
        }

        public void UserAvatar_Up()
        {
            _userAvatar.StateMachine.SendEvent(States.Up);
        }

        public void UserAvatar_Dis()
        {
            _userAvatar.StateMachine.SendEvent(States.Dis);
        }


        /// <summary>
        /// Selected by the FriendSourceType setter. Disable is its fallback for every unlisted
        /// source.
        /// </summary>
        public void FriendType_Disable()
        {
            _friendType.StateMachine.SendEvent(States.Disable);
        }

        public void FriendType_Facebook()
        {
            _friendType.StateMachine.SendEvent(States.Facebook);
        }

        public void FriendType_LantavexCasino()
        {
            _friendType.StateMachine.SendEvent(States.LantavexCasino);
        }

        /// <summary>
        /// Looks up every node by id. Child lookups search inside their parent node, so each parent
        /// must be assigned before its children. For example, _relationStatesContainer must be set
        /// before _unfriendBtn and _relationButton. The base call comes after all fields are bound.
        /// </summary>
        protected override void InitializeComponents()
        {
            _ageTxt = _sceneObject.FindById<BitmapTextNode>("ageTxt");
            _countryFlag = _sceneObject.FindById<ControlNode>("CountryFlag");
            _countryTxt = _sceneObject.FindById<MultilineBitmapTextNode>("countryTxt");
            _genderTxt = _sceneObject.FindById<BitmapTextNode>("genderTxt");
            _levelTxt = _sceneObject.FindById<BitmapTextNode>("levelTxt");
            _userNameTxt = _sceneObject.FindById<BitmapTextNode>("userNameTxt");
            _relationStatesContainer = _sceneObject.FindById<ControlNode>("relationStatesContainer");
            _contentStates = _sceneObject.FindById<ControlNode>("ContentStates");
            _profileStatusPanel = _sceneObject.FindById<ControlNode>("profileStatusPanel");
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
            _userAvatar = _sceneObject.FindById<ButtonNode>("userAvatar");
            _friendType = _sceneObject.FindById<ControlNode>("FriendType");
            // These two buttons are searched only inside the relation container, not the whole
            // scene.
            _unfriendBtn = _relationStatesContainer.FindById<ButtonNode>("unfriendBtn");
            _relationButton = _relationStatesContainer.FindById<ButtonNode>("relationButton");
            _preloaderPlaceholder = _contentStates.FindById<ContainerNode>("preloaderPlaceholder");
            _medalPholder = _contentStates.FindById<ContainerNode>("medalPholder");
            _medalTxt = _contentStates.FindById<BitmapTextNode>("medalTxt");
            _legacyMedalProgress = _contentStates.FindById<ProgressBarNode>("legacyMedalProgress");
            _contentStatesMedalTxt = _contentStates.FindById<ControlNode>("MedalTxt");
            _badgesHolders = _contentStates.FindById<WidgetNode>("BadgesHolders");
            _navigationsContainer = _contentStates.FindById<ControlNode>("NavigationsContainer");
            _showroomBtn = _contentStates.FindById<ButtonNode>("ShowroomBtn");
            _showroomTooltip = _contentStates.FindById<ControlNode>("ShowroomTooltip");
            // The avatar placeholder is found inside the avatar button and exposed through
            // AvatarPlaceholder.
            _mainAvatarPlaceholder = _userAvatar.FindById<ContainerNode>("mainAvatarPlaceholder");
            // This node sits under the progress bar. InitializeData hides it, and the legacy medal
            // view controls it from then on.
            _legacyMedalProgressValueTxt = _legacyMedalProgress.FindById<BitmapTextNode>("legacyMedalProgressValueTxt");
            // The arrows and page indicator live under the navigation container. SetShowroomState
            // hides all three together.
            _prevtBtn = _navigationsContainer.FindById<ButtonNode>("prevtBtn");
            _nextBtn = _navigationsContainer.FindById<ButtonNode>("nextBtn");
            _pages = _navigationsContainer.FindById<ControlNode>("pages");
            base.InitializeComponents();
        }
        #endregion
    }
}
