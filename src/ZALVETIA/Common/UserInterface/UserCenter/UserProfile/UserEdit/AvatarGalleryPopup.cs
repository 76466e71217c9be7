/*
 * A popup that lets the user pick an avatar from a horizontally scrolling gallery of buttons and
 * closes with the chosen avatar id when OK is pressed. InitializeComponents looks up the popup's
 * scene nodes. PostInitialize must then be called with the gallery control to wire every avatar
 * button to SetActive, wrap the gallery in a scroll area, and hook the next and previous buttons
 * to a scroll navigator. _avatarId is the shared selection: the click handlers update it and the
 * OK handler returns it.
 */
using System.Threading;
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Tools;
using ZALVETIA.Common.Model;
using ZALVETIA.Common.Model.Utils;
using ZALVETIA.Common.UserInterface.Popups;
using Slots.Common.Scene.Resources;
using static Monosyne.Fsm.BaseStateExtension;

namespace ZALVETIA.Common.UserInterface.UserCenter.UserProfile.UserEdit
{
    [SceneResource("UserProfile/Avatars/AvatarsGallery.object")]
    public class AvatarGalleryPopup : PopupV3<string>
    {
        public static class States
        {
            public const string Up = "up";
            public const string NoActive = "no_active";
        }

        private const int AvatarCount = 100;
        /// <summary>
        /// Index i formats to "x0" plus the number, so 0 gives "x00", 9 gives "x09" and 42 gives
        /// "x042".
        /// </summary>
        private const string ButtonsNamePattern = "x0{0}";

        private AvatarGalleryUiControl _gallery;
        private readonly IUserAvatarProvider _avatarProvider;

        private readonly ButtonNode[] _avatarButtons = new ButtonNode[AvatarCount];
        /// <summary>
        /// Starts as the id passed to PostInitialize and changes only when SetActive finds a button
        /// with a matching id.
        /// </summary>
        private string _avatarId;
        private string _userSnId;
        private ScrollMoveNavigatorV3 _scrollMoveNavigator;

        protected ButtonNode _touchHookAvatarGallery;
        protected RasterizerNode _avatarsPlaceholderClipNode;
        protected WidgetNode _touchSizeGallery;
        protected ButtonNode _okAvatarBtn;
        protected ButtonNode _nextAvatarBtn;
        protected ButtonNode _prevAvatarBtn;
        protected ControlNode _avatarsPlaceholder;

        public AvatarGalleryPopup(ContainerNode root, IUserAvatarProvider avatarProvider)
            : base(root)
        {
            _avatarProvider = avatarProvider;
        }

        public void PostInitialize(
            AvatarGalleryUiControl gallery,
            string avatarId,
            string userSnId)
        {
            _gallery = gallery;
            _avatarId = avatarId;
            _userSnId = userSnId;
            // The social network avatar goes into the gallery's X00Placeholder only when a user id
            // was supplied, and is requested without cancellation.
            if (!string.IsNullOrEmpty(_userSnId))
            {
                _avatarProvider.AddSocialNetworkAvatar(_gallery.X00Placeholder, _userSnId, default(CancellationToken));
            }

            for (var i = 0; i < AvatarCount; i++)
            {
                // Declaring id inside the loop gives each click handler its own captured id, not
                // the last one.
                var id = string.Format(ButtonsNamePattern, i);
                _avatarButtons[i] = _gallery.FindById<ButtonNode>(id);
                _avatarButtons[i].Clicked += () => SetActive(id);
            }

            var scrollArea = ScrollAreaCreate();
            // The scroll step is half the x distance from button 0 to button 2. For example,
            // buttons at x 0 and x 200 give a step width of 100. This needs at least three
            // buttons.
            var step = new Size((int)((_avatarButtons[2].TransformModel.Position.X - _avatarButtons[0].TransformModel.Position.X) / 2f), 0);
            _scrollMoveNavigator = new ScrollMoveNavigatorV3(scrollArea, step, ScrollMoveType.Two);

            _okAvatarBtn.Clicked += () => Close(_avatarId);
            _nextAvatarBtn.Clicked += () => _scrollMoveNavigator.GoToNext(ScrollMoveType.None);
            _prevAvatarBtn.Clicked += () => _scrollMoveNavigator.GoToPrevious(ScrollMoveType.None);

            // Highlights the starting avatar. If no button matches, the marker stays where it is.
            SetActive(_avatarId);
        }

        /// <summary>
        /// A linear search compares button ids. On a match, it stores the id and moves the
        /// SelectAvatar marker onto that button.
        /// </summary>
        private void SetActive(string id)
        {
            for (int i = 0; i < AvatarCount; i++)
            {
                if (_avatarButtons[i].Id == id)
                {
                    _avatarId = id;
                    _gallery.SelectAvatar.TransformModel.Position = _avatarButtons[i].TransformModel.Position;
                    break;
                }
            }
        }

        private ScrollAreaNode ScrollAreaCreate()
        {
            // The scroll extent is the gallery width minus the visible touch area width, with zero
            // height, so scrolling is horizontal only. For example, a 1000-wide gallery with a
            // 400-wide touch area can scroll 600.
            var scrollArea = new ScrollAreaNode(Game, new Size((_gallery.BoundingRect.Width - _touchSizeGallery.TouchableArea.Width), 0)) { TouchableArea = _touchSizeGallery.TouchableArea };
            scrollArea.AddContent(_gallery);
            _avatarsPlaceholder.AddChild(scrollArea);
            return scrollArea;
        }

        /// <summary>
        /// Each of these helpers sends the named state event straight to one button's state
        /// machine.
        /// </summary>
        public void TouchHookAvatarGallery_Up()
        {
            _touchHookAvatarGallery.StateMachine.SendEvent(States.Up);
        }

        public void OkAvatarBtn_Up()
        {
            _okAvatarBtn.StateMachine.SendEvent(States.Up);
        }

        public void NextAvatarBtn_Up()
        {
            _nextAvatarBtn.StateMachine.SendEvent(States.Up);
        }

        public void NextAvatarBtn_NoActive()
        {
            _nextAvatarBtn.StateMachine.SendEvent(States.NoActive);
        }

        public void PrevAvatarBtn_Up()
        {
            _prevAvatarBtn.StateMachine.SendEvent(States.Up);
        }

        public void PrevAvatarBtn_NoActive()
        {
            _prevAvatarBtn.StateMachine.SendEvent(States.NoActive);
        }

        /// <summary>
        /// The clip node must be found before _avatarsPlaceholder, because that placeholder is
        /// searched for inside the clip node.
        /// </summary>
        protected override void InitializeComponents()
        {
            _touchHookAvatarGallery = _sceneObject.FindById<ButtonNode>("touchHookAvatarGallery");
            _avatarsPlaceholderClipNode = _sceneObject.FindById<RasterizerNode>("AvatarsPlaceholderClipNode");
            _touchSizeGallery = _sceneObject.FindById<WidgetNode>("touchSizeGallery");
            _okAvatarBtn = _sceneObject.FindById<ButtonNode>("okAvatarBtn");
            _nextAvatarBtn = _sceneObject.FindById<ButtonNode>("nextAvatarBtn");
            _prevAvatarBtn = _sceneObject.FindById<ButtonNode>("prevAvatarBtn");
            _avatarsPlaceholder = _avatarsPlaceholderClipNode.FindById<ControlNode>("AvatarsPlaceholder");
            base.InitializeComponents();
        }
    }
}
