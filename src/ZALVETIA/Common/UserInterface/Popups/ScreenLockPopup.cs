/*
 * Runs a screen-lock popup whose checkbox state is read and written through ScreenLockOff. Each
 * click on the checkbox raises ScreenLockOffChanged with no arguments, and listeners read the
 * property to get the new value. DoClose closes the popup with an empty Unit result.
 */
using System;
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UserInterface.Popups
{
    [SceneResource("Popups/ScreenLockPopup.object")]
    public class ScreenLockPopup : PopupV3<Unit>
    {
        protected ControlNode _screenLock;
        protected ButtonNode _closeBtn;
        protected CheckBoxNode _lockBtn;
        protected ControlNode _popup_bounds;
        public event Action ScreenLockOffChanged;

        public bool ScreenLockOff
        {
            // The value lives only in the checkbox, with no stored copy. Setting it does not raise
            // ScreenLockOffChanged, which fires only from clicks.
            get { return _lockBtn.Checked; }
            set { _lockBtn.Checked = value; }
        }

        public ScreenLockPopup(ContainerNode node) : base(node) { }

        public void DoClose()
        {
            Close(Unit.Nothing);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Each click of the lock checkbox notifies listeners, who read ScreenLockOff for the
            // new value.
            _lockBtn.Clicked += OnLockButtonClicked;
        }

        private void OnLockButtonClicked()
        {
            // The null-conditional call makes a click with no listeners do nothing.
            ScreenLockOffChanged?.Invoke();
        }

        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent(States.Up);
        }

        public void LockBtn_Up()
        {
            // Sends "up" to the checkbox's state machine, just as CloseBtn_Up does for the close
            // button.
            _lockBtn.StateMachine.SendEvent(States.Up);
        }

        protected override void InitializeComponents()
        {
            // All three children are found under the ScreenLock node, and
            // base.InitializeComponents runs only after they are assigned.
            _screenLock = _sceneObject.FindById<ControlNode>("ScreenLock");
            
            _closeBtn = _screenLock.FindById<ButtonNode>("CloseBtn");
            _lockBtn = _screenLock.FindById<CheckBoxNode>("LockBtn");
            _popup_bounds = _screenLock.FindById<ControlNode>("popup_bounds");

            base.InitializeComponents();
        }

        public static class States
        {
            public const string Up = "up";
        }
    }
}
