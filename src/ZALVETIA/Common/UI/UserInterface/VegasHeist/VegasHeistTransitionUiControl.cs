/*
 * Wraps the Vegas Heist transition popup scene as a popup layout with no result value.
 * InitializeComponents finds the popup control inside the transitionPopup projection node. The
 * three public methods then send default, show or hide events to that control's state machine.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Common;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.VegasHeist
{
    [SceneResource("VegasHeist/TransitionPopup/scene.object")]
    public class VegasHeistTransitionUiControl : PopupV3Layout<Monosyne.Unit>
    {
        #region State names
        public static class States
        {
            public const string Default = "default";
            public const string Show = "show";
            public const string Hide = "hide";
        }
        #endregion

        protected ProjectionBoundsNode _transitionPopup;
        protected ControlNode _popup;

        public VegasHeistTransitionUiControl(ContainerNode node) : base(node)
        {

        }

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

        protected override void InitializeComponents()
        {
            _transitionPopup = _sceneObject.FindById<ProjectionBoundsNode>("transitionPopup");
            // The popup is searched for only inside transitionPopup, so transitionPopup must be
            // resolved before this line.
            _popup = _transitionPopup.FindById<ControlNode>("popup");
            base.InitializeComponents();
        }
    }
}
