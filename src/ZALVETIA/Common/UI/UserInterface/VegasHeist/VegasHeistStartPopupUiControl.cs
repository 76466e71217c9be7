/*
 * Wraps the Vegas Heist first-time popup scene as a popup layout with no result value.
 * InitializeComponents resolves the popup node, then the character container, rewards layout group
 * and close button beneath it, before calling the base initialization. The public methods send
 * named events to the popup's or close button's state machine, so they rely on
 * InitializeComponents having run first.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Common;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.VegasHeist
{
    [SceneResource("VegasHeist/FirstTimePopup/scene.object")]
    public class VegasHeistStartPopupUiControl : PopupV3Layout<Monosyne.Unit>
    {
        #region State names
        /// <summary>
        /// Event names for the state machines; the methods below send matching string literals
        /// instead of these constants, so renaming an event means changing both.
        /// </summary>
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
        protected ContainerNode _char;
        protected LinearLayoutGroupNode _rewardsHolder;
        protected ButtonNode _closeBtn;
        #endregion

        #region Properties
        public LinearLayoutGroupNode RewardHolder => _rewardsHolder;
        #endregion

        public VegasHeistStartPopupUiControl(ContainerNode node) : base(node)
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
        /// Sends "up" to the close button's own state machine, not to the popup's.
        /// </summary>
        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent("up");
        }

        protected override void InitializeComponents()
        {
            // The popup node is resolved first because the next three lookups search beneath it
            // rather than from the scene root.
            _popup = _sceneObject.FindById<ControlNode>("popup");
            _char = _popup.FindById<ContainerNode>("char");
            _rewardsHolder = _popup.FindById<LinearLayoutGroupNode>("rewardsHolder");
            _closeBtn = _popup.FindById<ButtonNode>("CloseBtn");

            base.InitializeComponents();
        }

        #endregion

    }
}
