/*
 * Wraps the golden-wheel reward scene object. InitializeComponents resolves sizeStatesContainer,
 * its ContainerSize child and the gwNameTxt node. The size methods switch the control between
 * bigIcon and smallIcon, and ExtractContainer hands the ContainerSize subtree to the caller. There
 * is no PostInitialize, so the content shown is the content the scene file loads with.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Popups.PurchaseSuccessfulPopup
{
    [SceneResource("Popups/GodenWheelBonus.object")]
    public class PurchaseGoldenWheelBenefit : UiControl, IPurchaseBenefit
    {
        
        protected ControlNode _sizeStatesContainer;

        protected ContainerNode _containerSize;

        protected BitmapTextNode _gwNameTxt;



        public PurchaseGoldenWheelBenefit(AbstractNode node)
            : base(node)
        {
        }



        public ContainerNode ExtractContainer()
        {
            // The returned node is detached from sizeStatesContainer but still held in
            // _containerSize, so the caller and this instance share the same node.
            _sizeStatesContainer.RemoveChild(_containerSize);

            return _containerSize;
        }



        #region Size States

        public void SizeStatesContainer_BigIcon()
        {
            _sizeStatesContainer.StateMachine.SendEvent("bigIcon");
        }

        public void SizeStatesContainer_SmallIcon()
        {
            _sizeStatesContainer.StateMachine.SendEvent("smallIcon");
        }

        #endregion



        protected override void InitializeComponents()
        {
            // Ids must nest as sizeStatesContainer, then ContainerSize, then gwNameTxt, because
            // each search starts from the previous result.
            _sizeStatesContainer = _sceneObject.FindById<ControlNode>("sizeStatesContainer");
            _containerSize = _sizeStatesContainer.FindById<ContainerNode>("ContainerSize");
            _gwNameTxt = _containerSize.FindById<BitmapTextNode>("gwNameTxt");

            base.InitializeComponents();
        }

        public static class States
        {
            public const string BigIcon = "bigIcon";
            public const string SmallIcon = "smallIcon";
        }
    }
}
