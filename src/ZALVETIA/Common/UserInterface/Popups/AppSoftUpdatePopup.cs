/*
 * Shows a soft-update popup built from a 1080p scene resource that yields a bool result when
 * closed. InitializeComponents finds the child nodes by id, OnInitialize registers the update
 * button with the sound manager and makes its click close the popup with true, and Dispose removes
 * that registration. The two _Up methods send the "up" event to a button's state machine.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Scene.Resources;
using System;

namespace ZALVETIA.Common.UserInterface.Popups
{
    [SceneResourceAttribute("Popups/sceneSoftUpdate.object", SceneAspect.U1080P)]
    public class AppSoftUpdatePopup : PopupV3<bool>
    {
        public static class States
        {
            /// <summary>
            /// Event name that UpdateBtn_Up and CloseBtn_Up send to the button state machines.
            /// </summary>
            public const string Up = "up";
        }

        private readonly SoundManager _soundManager;

        protected ControlNode _softUpdate;

        protected ButtonNode _updateBtn;

        protected ButtonNode _closeBtn;

        protected ControlNode _popup_bounds;

        protected BitmapTextNode _btnName;


        public AppSoftUpdatePopup(ContainerNode node, SoundManager soundManager) : base(node)
        {
            _soundManager = soundManager;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Uses _updateBtn as found by InitializeComponents; Dispose undoes this subscription.
            _soundManager.Subscribe(_updateBtn);

            _updateBtn.Clicked += () => 
            {
                // true is the popup's bool result for choosing to update.
                Close(true);
            };
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribes only on explicit disposal, matching the Subscribe in OnInitialize.
            if (disposing)
            {
                _soundManager.Unsubscribe(_updateBtn);
            }
            base.Dispose(disposing);
        }

        public void UpdateBtn_Up()
        {
            _updateBtn.StateMachine.SendEvent(AppSoftUpdatePopup.States.Up);
        }

        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent(AppSoftUpdatePopup.States.Up);
        }

        protected override void InitializeComponents()
        {
            _softUpdate = base._sceneObject.FindById<ControlNode>("SoftUpdate");

            // Both buttons and the bounds are searched under SoftUpdate, so it is found first;
            // BtnName is searched under the update button.
            _updateBtn = _softUpdate.FindById<ButtonNode>("UpdateBtn");

            _closeBtn = _softUpdate.FindById<ButtonNode>("CloseBtn");

            _popup_bounds = _softUpdate.FindById<ControlNode>("popup_bounds");

            _btnName = _updateBtn.FindById<BitmapTextNode>("BtnName");

            // Runs after every field above is assigned.
            base.InitializeComponents();
        }
    }
}
