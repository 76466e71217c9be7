/*
 * Runs a reconnect popup loaded from a scene resource, whose reconnect button closes it with a
 * Reconnect result. InitializeComponents finds the child nodes by id, and OnInitialize then uses
 * those fields, so the lookups must run first. The close button is hidden. Touches on either text
 * line go to the inherited send-log handler. Dispose undoes the sound subscription made in
 * OnInitialize.
 */
using TelmeRia.Core;
using Monosyne;
using Monosyne.Events;
using Monosyne.Ext.Utils;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.DI;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;
using Slots.Common.StagesBase;
using Messaging;

namespace ZALVETIA.Common.UserInterface.Popups
{
    [SceneResource("Popups/sceneReconnect.object")]
    public class ReconnectPopup : SpecialSupportPopup<ReconnectPopupResult>, IReconnectPopup
    {
        private readonly SoundManager _soundManager;

        protected ControlNode _reconnect;
        protected ButtonNode _closeBtn;
        protected ButtonNode _reconnectBtn;
        protected BitmapTextNode _line0;
        protected BitmapTextNode _line1;
        protected BitmapTextNode _btnName;

        public ReconnectPopup(ContainerNode node, SoundManager soundManager, ILogSenderWithPopup logSender) : base(node, logSender)
        {
            _soundManager = soundManager;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The button is registered with the sound manager here, and Dispose removes it again.
            _soundManager.Subscribe(_reconnectBtn);
            
            _reconnectBtn.Clicked += ReconnectBtnOnClicked;
            // Both flags are set so the close button is out of use, leaving the reconnect button
            // to dismiss the popup.
            _closeBtn.Hidden = true;
            _closeBtn.Visible = false;
        }

        protected override void SubscribeOnSendLogItemClick()
        {
            // FilterEvent passes only TouchEvent instances on to OnSendLogItemClick, so other
            // event kinds from these hooks are ignored.
            AddTouchHook(_line0).TouchEvent += (o, e) => e.FilterEvent<TouchEvent>(OnSendLogItemClick);
            AddTouchHook(_line1).TouchEvent += (o, e) => e.FilterEvent<TouchEvent>(OnSendLogItemClick);
        }

        private void ReconnectBtnOnClicked()
        {
            Close(ReconnectPopupResult.Reconnect);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // This runs only on a managed dispose, matching the Subscribe call in
                // OnInitialize.
                _soundManager.Unsubscribe(_reconnectBtn);
            }
            base.Dispose(disposing);
        }

        public void CloseBtn_Up()
        {
            // Sends the "up" event to the button's state machine directly, so callers can put the
            // button into that state without a click.
            _closeBtn.StateMachine.SendEvent(States.Up);
        }

        public void ReconnectBtn_Up()
        {
            _reconnectBtn.StateMachine.SendEvent(States.Up);
        }

        protected override void InitializeComponents()
        {
            // BtnName is looked up under _reconnectBtn, so that button must be assigned before it.
            // The base call comes after all fields are set.
            _reconnect = _sceneObject.FindById<ControlNode>("Reconnect");
            
            _closeBtn = _reconnect.FindById<ButtonNode>("CloseBtn");
            _reconnectBtn = _reconnect.FindById<ButtonNode>("ReconnectBtn");
            _line0 = _reconnect.FindById<BitmapTextNode>("line0");
            _line1 = _reconnect.FindById<BitmapTextNode>("line1");
            _btnName = _reconnectBtn.FindById<BitmapTextNode>("BtnName");

            base.InitializeComponents();
        }

        public static class States
        {
            public const string Up = "up";
        }
    }
}
