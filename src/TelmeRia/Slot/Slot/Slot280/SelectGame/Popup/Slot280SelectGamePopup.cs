/*
 * Shows a popup where the player picks one of five base-game modes and returns the chosen mode
 * once the popup closes. ShowAsync waits for both the show animation and a completion source;
 * ClosePopup completes that source, either from the back button or from the one-shot timer that a
 * mode button starts. SetMode sets the mode that is highlighted and the one returned if the player
 * backs out without picking. HideAsync is separate, so the caller plays the hide animation after
 * ShowAsync returns.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot280.SelectGame.Popup {
    [SceneResource("game280/slot/popups/select_game/scene.object",SceneAspect.Content)]
    public class Slot280SelectGamePopup : UiControl {
        /// <summary>
        /// Delays the close after a mode click by AutoCloseTime on the frame pulse.
        /// </summary>
        private readonly GameTimer _closeTimer;
        private Slot280GameMode _currentMode;
        /// <summary>
        /// Replaced on each ShowAsync call; completing it ends the wait there.
        /// </summary>
        private TaskCompletionSource<object> _tcs;
        private const int AutoCloseTime = 750;

        protected ButtonNode _back_button;
        protected ButtonNode _game4button;
        protected ButtonNode _game3button;
        protected ButtonNode _game2button;
        protected ButtonNode _game1button;
        protected ButtonNode _game0button;
        protected ControlNode _select_sound;
        
        public Slot280SelectGamePopup(ContainerNode node) : base(node) {
            _closeTimer = new GameTimer(AutoCloseTime, node.Game.FramePulse, GameTimer.TimerMode.Once);
            _closeTimer.Elapsed += ClosePopup;
            // Stopped right after creation so it only runs once a mode button starts it.
            _closeTimer.Stop();
        }

        protected override void OnInitialize() {
            base.OnInitialize();
            Subscribe();
        }

        public void SetMode(Slot280GameMode mode) {
            _currentMode = mode;
            ActivateModeButton(mode);
        }

        public async Task<Slot280GameMode> ShowAsync(CancellationToken token) {
            _tcs = new TaskCompletionSource<object>();
            // Re-enables the buttons that a previous click or close disabled.
            SetButtonsEnabled(true);
            // Both must finish, the show animation and the completion that ClosePopup sets, so a
            // quick click still waits for the animation before the mode is returned.
            await Task.WhenAll(_sceneObject.StartActionAsync(_sceneObject.GetAnimation("show"), token), _tcs.Task);
            return _currentMode;
        }

        public Task HideAsync(CancellationToken token) => _sceneObject.StartActionAsync(_sceneObject.GetAnimation("hide"), token);

        private void Subscribe() {
            // Each button maps to a fixed mode: game0 is the mixed mode and game1 to game4 are
            // modes 1 to 4.
            _game0button.Clicked += () => OnModeButtonClicked(Slot280GameMode.BaseGameMixedMode);
            _game1button.Clicked += () => OnModeButtonClicked(Slot280GameMode.BaseGameMode1);
            _game2button.Clicked += () => OnModeButtonClicked(Slot280GameMode.BaseGameMode2);
            _game3button.Clicked += () => OnModeButtonClicked(Slot280GameMode.BaseGameMode3);
            _game4button.Clicked += () => OnModeButtonClicked(Slot280GameMode.BaseGameMode4);
            _back_button.Clicked += ClosePopup;
        }

        private void OnModeButtonClicked(Slot280GameMode mode) {
            SelectSound_Play();
            // Choosing the mode already active skips re-highlighting but still closes after the
            // timer; in both branches the buttons are disabled so no second click can change the
            // mode or restart the timer.
            if (_currentMode == mode) {
                _closeTimer.Start();
                SetButtonsEnabled(false);
                return;
            }
            
            _currentMode = mode;
            _closeTimer.Start();
            ActivateModeButton(mode);
            SetButtonsEnabled(false);
        }

        /// <summary>
        /// Reached from the back button or the timer; null-conditional because neither depends on
        /// ShowAsync having run, and TrySetResult ignores a source that is already completed.
        /// </summary>
        private void ClosePopup() {
            SetButtonsEnabled(false);
            _closeTimer.Stop();
            _tcs?.TrySetResult(null);
        }

        private void SetButtonsEnabled(bool isEnabled) {
            _game0button.Disabled = !isEnabled;
            _game1button.Disabled = !isEnabled;
            _game2button.Disabled = !isEnabled;
            _game3button.Disabled = !isEnabled;
            _game4button.Disabled = !isEnabled;
            _back_button.Disabled = !isEnabled;
        }

        /// <summary>
        /// Resets all five mode buttons to their up state, then animates the one for the given
        /// mode; a mode outside the switch leaves every button up.
        /// </summary>
        private void ActivateModeButton(Slot280GameMode mode) {
            Game0button_Up();
            Game1button_Up();
            Game2button_Up();
            Game3button_Up();
            Game4button_Up();

            switch (mode) {
                case Slot280GameMode.BaseGameMixedMode:
                    Game0button_Anim();
                    break;
                case Slot280GameMode.BaseGameMode1:
                    Game1button_Anim();
                    break;
                case Slot280GameMode.BaseGameMode2:
                    Game2button_Anim();
                    break;
                case Slot280GameMode.BaseGameMode3:
                    Game3button_Anim();
                    break;
                case Slot280GameMode.BaseGameMode4:
                    Game4button_Anim();
                    break;
            }
        }

        /// <summary>
        /// Stops the timer and detaches ClosePopup so it cannot fire on a disposed popup.
        /// </summary>
        protected override void Dispose(bool disposing) {
            _closeTimer.Stop();
            _closeTimer.Elapsed -= ClosePopup;
            
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Event names sent to the button and sound node state machines.
        /// </summary>
        public static class States {
            public const string Up = "up";
            public const string Anim = "anim";
            public const string Stop = "stop";
            public const string Play = "play";
        }



        public void BackButton_Up()
        {
            _back_button.StateMachine.SendEvent(States.Up);
        }

        public void Game4button_Up()
        {
            _game4button.StateMachine.SendEvent(States.Up);
        }

        public void Game4button_Anim()
        {
            _game4button.StateMachine.SendEvent(States.Anim);
        }

        public void Game3button_Up()
        {
            _game3button.StateMachine.SendEvent(States.Up);
        }

        public void Game3button_Anim()
        {
            _game3button.StateMachine.SendEvent(States.Anim);
        }

        public void Game2button_Up()
        {
            _game2button.StateMachine.SendEvent(States.Up);
        }

        public void Game2button_Anim()
        {
            _game2button.StateMachine.SendEvent(States.Anim);
        }

        public void Game1button_Up()
        {
            _game1button.StateMachine.SendEvent(States.Up);
        }

        public void Game1button_Anim()
        {
            _game1button.StateMachine.SendEvent(States.Anim);
        }

        public void Game0button_Up()
        {
            _game0button.StateMachine.SendEvent(States.Up);
        }

        public void Game0button_Anim()
        {
            _game0button.StateMachine.SendEvent(States.Anim);
        }

        public void SelectSound_Stop()
        {
            _select_sound.StateMachine.SendEvent(States.Stop);
        }

        public void SelectSound_Play()
        {
            _select_sound.StateMachine.SendEvent(States.Play);
        }

        protected override void InitializeComponents()
        {
            // Looks up nodes by scene id before base.InitializeComponents; the ids must match the
            // ones in the popup's scene object.
            _back_button = _sceneObject.FindById<ButtonNode>("back_button");
            _game4button = _sceneObject.FindById<ButtonNode>("game4button");
            _game3button = _sceneObject.FindById<ButtonNode>("game3button");
            _game2button = _sceneObject.FindById<ButtonNode>("game2button");
            _game1button = _sceneObject.FindById<ButtonNode>("game1button");
            _game0button = _sceneObject.FindById<ButtonNode>("game0button");
            _select_sound = _sceneObject.FindById<ControlNode>("select_sound");

            base.InitializeComponents();
        }
    }
}
