/*
 * Announces a game that has just been unlocked. SetUnlockedGame stores whether the game can start
 * now, labels the main button, picks a one-button or two-button layout, and then loads the game's
 * icon asynchronously into the Icon node. The result depends on readiness at click time: Later,
 * PlayNow if the game is ready, or Closed if it is not.
 */
using System.Threading.Tasks;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Scene.Resources;
using ZALVETIA.Common.UserInterface.GameIconFactory;
using Monosyne.Ext;
using Monosyne.Fsm;

namespace ZALVETIA.Common.UserInterface.Popups
{
    [SceneResource("Popups/PopupsMachine/GameUnlocked.object")]
    public class NewMachineUnlockedPopup : PopupV3<MachineUnlockedPopupResult>
    {
        /// <summary>
        /// Stays false until SetUnlockedGame runs, so the main button closes with Closed before
        /// then.
        /// </summary>
        private bool _isReadyToPlay;
        private readonly SoundManager _soundManager;
        private readonly GameIconRemoteController _gameIconRemoteController;

        public NewMachineUnlockedPopup(ContainerNode node, SoundManager soundManager, GameIconRemoteController gameIconRemoteController)
            : base(node)
        {
            _soundManager = soundManager;
            _gameIconRemoteController = gameIconRemoteController;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Only the close button is registered with the sound manager, and this class attaches
            // no click handler to it.
            _soundManager.Subscribe(_closeBtn);
            _laterBtn.Clicked += () => Close(MachineUnlockedPopupResult.Later);
            // The flag is read when the click happens, not when the handler is attached, so a
            // later call to SetUnlockedGame changes the result.
            _playNewGameBtn.Clicked += () => Close(_isReadyToPlay ? MachineUnlockedPopupResult.PlayNow : MachineUnlockedPopupResult.Closed);
        }

        public async Task SetUnlockedGame(int gameId, bool isReadyToRun)
        {
            _isReadyToPlay = isReadyToRun;

            // Readiness picks the label and the Btns layout state together: "PLAY IT NOW" with
            // "two", or "OK" with "one". Both strings match the States constants.
            if (_isReadyToPlay)
            {
                _playNewGameBtnBtnName.TextRenderer.Text = "PLAY IT NOW";
                _btns.PostStateMachineEvent("two");
            }
            else
            {
                _playNewGameBtnBtnName.TextRenderer.Text = "OK";
                _btns.PostStateMachineEvent("one");
            }

            _laterBtnBtnName.TextRenderer.Text = "LATER";

            // Text and layout are set before this await, so they show while the icon is still
            // loading. The token comes from PopupV3Base and is cancelled when the popup is
            // disposed.
            var icon = await _gameIconRemoteController.GetMachineIcon(gameId, _cancelationToken);
            // A null icon leaves the existing children of Icon in place.
            if (icon != null)
            {
                // Existing children are cleared first, so repeated calls leave a single icon.
                _icon.RemoveAllChildren();
                _icon.AddChild(icon);
            }
        }

        public static class States
        {
            public const string Up = "up";
            public const string Two = "two";
            public const string One = "one";
        }

        #region SceneObject

        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent("up");
        }

        public void Btns_Two()
        {
            _btns.StateMachine.SendEvent("two");
        }

        public void Btns_One()
        {
            _btns.StateMachine.SendEvent("one");
        }

        public void LaterBtn_Up()
        {
            _laterBtn.StateMachine.SendEvent("up");
        }

        public void PlayNewGameBtn_Up()
        {
            _playNewGameBtn.StateMachine.SendEvent("up");
        }

        protected ControlNode _gameUnlocked;
        protected ButtonNode _closeBtn;
        protected ControlNode _icon;
        protected ControlNode _btns;
        protected BitmapTextNode _titleText;
        protected BitmapTextNode _line0;
        protected ControlNode _popup_bounds;
        protected ButtonNode _laterBtn;
        protected ButtonNode _playNewGameBtn;
        protected BitmapTextNode _laterBtnBtnName;
        protected BitmapTextNode _playNewGameBtnBtnName;

        /// <summary>
        /// The two action buttons are found inside Btns, and their labels inside each button, so
        /// the lookup order matters here. Base initialization runs last.
        /// </summary>
        protected override void InitializeComponents()
        {
            _gameUnlocked = _sceneObject.FindById<ControlNode>("GameUnlocked");
            _closeBtn = _gameUnlocked.FindById<ButtonNode>("CloseBtn");
            _icon = _gameUnlocked.FindById<ControlNode>("Icon");
            _btns = _gameUnlocked.FindById<ControlNode>("Btns");
            _titleText = _gameUnlocked.FindById<BitmapTextNode>("TitleText");
            _line0 = _gameUnlocked.FindById<BitmapTextNode>("line0");
            _popup_bounds = _gameUnlocked.FindById<ControlNode>("popup_bounds");
            _laterBtn = _btns.FindById<ButtonNode>("LaterBtn");
            _playNewGameBtn = _btns.FindById<ButtonNode>("PlayNewGameBtn");
            _laterBtnBtnName = _laterBtn.FindById<BitmapTextNode>("BtnName");
            _playNewGameBtnBtnName = _playNewGameBtn.FindById<BitmapTextNode>("BtnName");
            base.InitializeComponents();

        }

        #endregion SceneObject
    }
}
