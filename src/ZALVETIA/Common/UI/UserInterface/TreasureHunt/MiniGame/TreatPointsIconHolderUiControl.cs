/*
 * Wraps the benefit panel of a scene object: it looks up the benefit control node and the icon
 * layout group inside it, exposes that group so callers can place icons, and shows or hides the
 * panel by sending events to the control's state machine.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.TreasureHunt.MiniGame
{
    [NotUniquePerMoment(6)]
    [SceneResource(path: "TreasureHunt/MiniGame/secondaryBenefit.object")]
    public class TreatPointsIconHolderUiControl : UiControl
    {
        /// <summary>
        /// These values match the literal event names that the show and hide methods send.
        /// </summary>
        public static class States
        {
            public const string Show = "show";
            public const string Hide = "hide";
        }

        protected ControlNode _benefitControl;
        protected LinearLayoutGroupNode _iconHolder;
        public LinearLayoutGroupNode IconHolder => _iconHolder;

        public TreatPointsIconHolderUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            // This needs _benefitControl to be already set by InitializeComponents.
            BenefitControl_Show();
        }

        public void BenefitControl_Show()
        {
            _benefitControl.StateMachine.SendEvent("show");
        }

        public void BenefitControl_Hide()
        {
            _benefitControl.StateMachine.SendEvent("hide");
        }

        protected override void InitializeComponents()
        {
            _benefitControl = _sceneObject.FindById<ControlNode>("benefitControl");
            // The icon holder is searched under the benefit control rather than the whole scene
            // object, so the benefit control must be found first.
            _iconHolder = _benefitControl.FindById<LinearLayoutGroupNode>("iconHolder");

            base.InitializeComponents();
        }
    }
}
