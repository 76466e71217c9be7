/*
 * Wraps the Vegas Heist tutorial popup scene as a popup layout with no result value.
 * InitializeComponents finds the popup control and its CloseBtn child. The public methods then
 * send default, show, hide or up events to their state machines, so they rely on that
 * initialization having run first.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.VegasHeist
{
    [SceneResource("VegasHeist/Tutorial/scene.object")]
    public class VegasHeistTutorialUiControl : PopupV3Layout<Monosyne.Unit>
    {
        #region State names
        public static class States
        {
            public const string Default = "default";
            public const string Show = "show";
            public const string Hide = "hide";
            public const string Up = "up";
        }
        #endregion
        #region Variables
        protected ControlNode _popup;
        protected ButtonNode _closeBtn;
        #endregion

        public VegasHeistTutorialUiControl(ContainerNode node) : base(node)
        {

        }

        #region ControlNode methods
        public void Popup_Default()
        {
            _popup.StateMachine.SendEvent("default");
        }

        public void Popup_Show()
        {
            _popup.StateMachine.SendEvent("show");
        }

        public void Popup_Hide()
        {
            _popup.StateMachine.SendEvent("hide");
        }

        /// <summary>
        /// The up event goes to the close button's state machine, not to the popup's.
        /// </summary>
        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent("up");
        }

        protected override void InitializeComponents()
        {
            _popup = _sceneObject.FindById<ControlNode>("popup");
            // CloseBtn is looked up beneath the popup node rather than from the scene root.
            _closeBtn = _popup.FindById<ButtonNode>("CloseBtn");

            base.InitializeComponents();
        }

        #endregion

    }

}
