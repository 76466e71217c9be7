/*
 * Binds a popup with no result value to its scene asset: InitializeComponents finds the board node
 * and the close button nested in it before the base class finishes, and CloseBtn_Up moves that
 * button's state machine to its up state.
 */
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace ZALVETIA.Common.UI.UserInterface.StampCard
{
    [SceneResource("StampCard/StampCardErrorPopup/stampCardScreen.object", SceneAspect.Generic)]
    public class StampCardErrorPopup : PopupV3Layout<Unit>
    {
        protected ControlNode _boardContent;
        protected ButtonNode _closeBtn;

        public static class States
        {
            public const string Up = "up";
        }

        public StampCardErrorPopup(ContainerNode node) : base(node)
        {
        }

        public void CloseBtn_Up() =>
            _closeBtn.StateMachine.SendEvent(States.Up);

        protected override void InitializeComponents()
        {
            _boardContent = _sceneObject.FindById<ControlNode>("boardContent");
            // Searched under _boardContent, so the board lookup above must run first.
            _closeBtn = _boardContent.FindById<ButtonNode>("CloseBtn");

            base.InitializeComponents();
        }
    }
}
