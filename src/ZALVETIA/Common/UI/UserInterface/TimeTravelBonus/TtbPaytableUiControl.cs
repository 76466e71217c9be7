/*
 * Drives a pop-up paytable panel that is built from a scene resource and animated through a state
 * machine on its infoAnimStates node. Initialize loads the scene and wires the close button to
 * Close, and Open and Close then send animation events to that state machine and keep IsOpened in
 * step. Child nodes are found by id, each one searched for under the node found before it.
 */
using System;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Images;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using static Monosyne.Fsm.BaseStateExtension;

namespace ZALVETIA.Common.UI.UserInterface.TimeTravelBonus
{
    [SceneResource("TimeTravelBonus/TtbBonus/paytable.object")]
    public class TtbPaytableUiControl : UiControl
    {
        /// <summary>
        /// Raised from Close before IsOpened is cleared, so handlers still see IsOpened as true.
        /// </summary>
        public Action Closed;

        public bool IsOpened { get; private set; }

        public static class States
        {
            public const string HidePayTable = "hide_pay_table";
            public const string OpenPayTable = "open_pay_table";
            public const string ClosePayTable = "close_pay_table";
            public const string Up = "up";
        }

        public TtbPaytableUiControl(AbstractNode root) : base(root)
        {
        }

        public void Initialize(LoadImageHelper loadImageHelper)
        {
            // _closeInfoBtn is assigned only in InitializeComponents, so the subscription below
            // relies on that having run by this point.
            Load();

            _closeInfoBtn.Clicked += Close;
            DrawOrder = 100;
        }

        public void Open()
        {
            IsOpened = true;
            InfoAnimStates_OpenPayTable();
        }

        public void Close()
        {
            // The close animation event is sent first, then listeners are told, and only then is
            // the flag reset.
            InfoAnimStates_ClosePayTable();
            Closed?.Invoke();
            IsOpened = false;
        }

        #region InfoAnimStates
        /// <summary>
        /// Each helper sends one States name as an event to the state machine of the matching scene
        /// node.
        /// </summary>
        public void InfoAnimStates_HidePayTable() => _infoAnimStates.StateMachine.SendEvent(States.HidePayTable);
        public void InfoAnimStates_OpenPayTable() => _infoAnimStates.StateMachine.SendEvent(States.OpenPayTable);
        public void InfoAnimStates_ClosePayTable() => _infoAnimStates.StateMachine.SendEvent(States.ClosePayTable);
        #endregion InfoAnimStates

        #region CloseTouch
        public void CloseTouch_Up() => _closeTouch.StateMachine.SendEvent(States.Up);
        #endregion CloseTouch

        #region CloseInfoBtn
        public void CloseInfoBtn_Up() => _closeInfoBtn.StateMachine.SendEvent(States.Up);
        #endregion CloseInfoBtn

        #region Components
        protected ControlNode _infoAnimStates;
        protected ContainerNode _infoPopup;
        protected ButtonNode _closeTouch;
        protected ButtonNode _closeInfoBtn;
        #endregion Components

        protected override void InitializeComponents()
        {
            // Each lookup runs under the node found before it, so these ids are searched for only
            // within that node.
            _infoAnimStates = _sceneObject.FindById<ControlNode>("infoAnimStates");
            _infoPopup = _infoAnimStates.FindById<ContainerNode>("infoPopup");
            _closeTouch = _infoPopup.FindById<ButtonNode>("closeTouch");
            _closeInfoBtn = _infoPopup.FindById<ButtonNode>("closeInfoBtn");

            base.InitializeComponents();
        }
    }
}
