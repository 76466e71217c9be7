/*
 * Wraps the extra-wheels reward scene object. InitializeComponents finds sizeStatesContainer, then
 * its ContainerSize child, then the ExtraWheels text inside it. PostInitialize writes the wheel
 * count into that text, and the size methods send bigIcon or smallIcon to the container's state
 * machine. ExtractContainer detaches ContainerSize so a caller can place it elsewhere. The fields
 * keep referencing the detached nodes, so text set after extraction still lands in them.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Popups.PurchaseSuccessfulPopup
{
    [SceneResource("Popups/ItemPurchaseExtraWheels.object")]
    public class PurchaseExtraWheelsBenefit : UiControl, IPurchaseBenefit
    {
        
        protected ControlNode _sizeStatesContainer;

        protected ContainerNode _containerSize;

        protected BitmapTextNode _extraWheels;



        public PurchaseExtraWheelsBenefit(AbstractNode node)
            : base(node)
        {
        }



        public void PostInitialize(int wheelsAmount)
        {
            // The count goes to the renderer's Number property, not Text, so how it is formatted
            // is up to the renderer.
            _extraWheels.TextRenderer.Number = wheelsAmount;
        }

        public ContainerNode ExtractContainer()
        {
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
            // Each lookup searches below the node found just before it, so the scene must nest
            // sizeStatesContainer, then ContainerSize, then ExtraWheels.
            _sizeStatesContainer = _sceneObject.FindById<ControlNode>("sizeStatesContainer");
            _containerSize = _sizeStatesContainer.FindById<ContainerNode>("ContainerSize");
            _extraWheels = _containerSize.FindById<BitmapTextNode>("ExtraWheels");

            base.InitializeComponents();
        }

        public static class States
        {
            public const string BigIcon = "bigIcon";
            public const string SmallIcon = "smallIcon";
        }
    }
}
