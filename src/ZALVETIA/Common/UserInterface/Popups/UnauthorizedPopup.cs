/*
 * Shows a not-authorized or account-disabled message, switched through the TextStates state
 * machine, and exposes the OK button as ChatButton for callers to wire. Every line0 and line1 text
 * node under TextStates becomes a tap target for the base class's seven-tap log-sending gesture.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Events;
using Monosyne.Ext.Utils;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Scene.Resources;
using Slots.Common.Utils;

namespace ZALVETIA.Common.UserInterface.Popups
{
    [SceneResource("Popups/UnauthorizedPopup.object")]
    public class UnauthorizedPopup : SpecialSupportPopup<Unit>
    {
        protected ControlNode _unauthorized;
        protected ControlNode _textStates;
        protected ControlNode _popup_bounds;
        protected ButtonNode _okBtn;

        /// <summary>
        /// These are collections because FindAllById can return several nodes sharing one id; each
        /// node gets its own hook.
        /// </summary>
        protected System.Collections.Generic.IReadOnlyCollection<BitmapTextNode> _textStatesline0;
        protected System.Collections.Generic.IReadOnlyCollection<BitmapTextNode> _textStatesline1;

        public ButtonNode ChatButton => _okBtn;

        public UnauthorizedPopup(ContainerNode node, ILogSenderWithPopup logSender)
            : base(node, logSender)
        {
        }

        protected override void SubscribeOnSendLogItemClick()
        {
            // Each text node must sit directly in a ContainerNode, because AddTouchHook returns
            // null otherwise and this subscription would throw NullReferenceException. Events are
            // filtered to TouchEvent before a tap is counted.
            _textStatesline0.ForEach(x => AddTouchHook(x).TouchEvent += (o, e) =>
               e.FilterEvent<TouchEvent>(OnSendLogItemClick));
            _textStatesline1.ForEach(x => AddTouchHook(x).TouchEvent += (o, e) =>
                e.FilterEvent<TouchEvent>(OnSendLogItemClick));
        }

        /// <summary>
        /// NotAuthorized and AccountDisabled drive TextStates; Up and Dis drive the OK button.
        /// </summary>
        public static class States
        {
            public const string NotAuthorized = "not_authorized";
            public const string AccountDisabled = "account_disabled";
            public const string Up = "up";
            public const string Dis = "dis";
        }

        public void TextStates_NotAuthorized()
        {
            _textStates.StateMachine.SendEvent("not_authorized");
        }
        public void TextStates_AccountDisabled()
        {
            _textStates.StateMachine.SendEvent("account_disabled");
        }

        public void OkBtn_Up()
        {
            _okBtn.StateMachine.SendEvent("up");
        }
        public void OkBtn_Dis()
        {
            _okBtn.StateMachine.SendEvent("dis");
        }

        protected override void InitializeComponents()
        {
            _unauthorized = _sceneObject.FindById<ControlNode>("Unauthorized");
            _textStates = _unauthorized.FindById<ControlNode>("TextStates");
            _popup_bounds = _unauthorized.FindById<ControlNode>("popup_bounds");
            // The OK button is looked up under TextStates, not directly under Unauthorized.
            _okBtn = _textStates.FindById<ButtonNode>("OkBtn");
            _textStatesline0 = _textStates.FindAllById<BitmapTextNode>("line0");
            _textStatesline1 = _textStates.FindAllById<BitmapTextNode>("line1");
            base.InitializeComponents();
        }
    }
}
