/*
 * Wraps a popup with a boolean result, built from the high-resolution general popup scene. It
 * exposes the image placeholder as BackgroundHolder so callers can put content into it.
 * CloseBtn_Up puts the close button into its up state. Both nodes are found by id in
 * InitializeComponents, and the close button's id is spelled with a capital C.
 */
namespace ZALVETIA.Common.UI.UserInterface.EducationalJourney {
    using Monosyne.Fsm;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Widgets;
    using Slots.Common.Scene.Resources;
    using UserInterface.Popups;


    [SceneResource("EducationalJourney/generalPopup/scene.object", SceneAspect.Highres)]
    public class EducationalJourneyGeneralPopup : PopupV3Layout<bool> {
        #region Screen Objects

        protected ContainerNode _imagePlaceholder;

        protected ButtonNode _closeBtn;
        #endregion

        public ContainerNode BackgroundHolder { get { return _imagePlaceholder; } }

        #region Constructor

        public EducationalJourneyGeneralPopup(ContainerNode node) : base(node) {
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
            _imagePlaceholder = _sceneObject.FindById<ContainerNode>("imagePlaceholder");

            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");

            base.InitializeComponents();
        }
    }
}
