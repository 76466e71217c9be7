/*
 * Wraps the start popup of bonus 261, a popup with a Unit result whose scene path comes from a
 * dynamic resource attribute. Its only bound node is the close button, found by id in
 * InitializeComponents. CloseBtn_Up sends the up event to that button's state machine.
 */
namespace ZALVETIA.Common.UI.UserInterface.ExternalBonusGame.Bonus261 {
    using Monosyne;
    using Monosyne.Fsm;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Widgets;
    using Slots.Common.Models;
    using Slots.Common.Scene.Resources;
    using UserInterface.Popups;

    [DynamicSceneResource("SlotBonuses/Bonus{261}/StartBonusPopup.object")]
    public class Bonus261StartBonusPopup : PopupV3Layout<Unit> {
        #region Screen Objects

        protected ButtonNode _closeBtn;

        #endregion

        #region Constructor

        public Bonus261StartBonusPopup(ContainerNode node) : base(node) {
        }

        #endregion

        #region FSM

        ///Generated:FSMHandlerFieldDeclaration
        #region States
        public static class States {
            public const string Up = "up";
        }
        #endregion
        public void CloseBtn_Up() { _closeBtn.StateMachine.SendEvent("up"); }

        #endregion FSM

        protected override void InitializeComponents() {
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");

            base.InitializeComponents();
        }
    }
}
