/*
 * Hosts one benefit control inside a scene-loaded holder and can move the holder's animation state
 * machine between its default and shifted states. SetBenefit replaces the inner container's
 * content and sends the shift event only when asked. Both nodes come from InitializeComponents and
 * must be found before SetBenefit or the state methods are used.
 */
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.PromotionWheel
{
    [SceneResource("PromotionWheel/Wheel/benefitHolder.object")]
    public class PromotionWheelBenefitHolder : UiControl
    {
        public static class States
        {
            public const string Defaul = "defaul";
            public const string Shift = "shift";
        }

        protected ControlNode _benefitHolders;
        protected ContainerNode _holder;

        public PromotionWheelBenefitHolder(AbstractNode rootNode) : base(rootNode)
        {
        }

        public void SetBenefit(
           UiControl benefit,
           bool shifted)
        {
            // Replaces whatever the inner holder contained with the given benefit, passing Dispose
            // as the remove mode for the old content.
            _holder.SetSingleChild(benefit, ComponentRemoveMode.Dispose);

            if (shifted)
            {
                BenefitHolders_Shift();
            }
        }

        public void BenefitHolders_Defaul()
        {
            _benefitHolders.StateMachine.SendEvent("defaul");
        }

        public void BenefitHolders_Shift()
        {
            _benefitHolders.StateMachine.SendEvent("shift");
        }

        #region MonosyneSceneControl

        protected override void InitializeComponents()
        {
            _benefitHolders = _sceneObject.FindById<ControlNode>("benefitHolders");
            // The inner holder is searched under benefitHolders, so that node has to be found
            // first.
            _holder = _benefitHolders.FindById<ContainerNode>("holder");
            base.InitializeComponents();
        }

        #endregion MonosyneSceneControl
    }
}
