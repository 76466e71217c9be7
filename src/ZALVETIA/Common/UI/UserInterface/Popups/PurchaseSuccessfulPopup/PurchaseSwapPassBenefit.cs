/*
 * Wraps the swap-pass reward scene object. InitializeComponents finds sizeStatesContainer, its
 * ContainerSize child and the ExtraKey text. PostInitialize formats a swap count into that text,
 * the size methods send bigIcon or smallIcon to the container's state machine, and
 * ExtractContainer detaches ContainerSize so a caller can reparent it. The fields still reference
 * the detached nodes afterward.
 */
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Popups.PurchaseSuccessfulPopup
{
    [SceneResource("Popups/ItemPurchaseSwapPass.object")]
    public class PurchaseSwapPassBenefit : UiControl, IPurchaseBenefit 
    {
        
        protected ControlNode _sizeStatesContainer;

        protected ContainerNode _containerSize;

        protected BitmapTextNode _extraKey;



        public PurchaseSwapPassBenefit(AbstractNode node)
            : base(node)
        {
        }



        public void PostInitialize(int swapAmount)
        {
            // Formatting goes through the ToCommaSeparatedString extension imported from
            // Monosyne.Ext, not plain ToString.
            _extraKey.TextRenderer.Text = swapAmount.ToCommaSeparatedString();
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
            // Each lookup starts from the node found before it, so the scene must nest
            // sizeStatesContainer, then ContainerSize, then ExtraKey.
            _sizeStatesContainer = _sceneObject.FindById<ControlNode>("sizeStatesContainer");
            _containerSize = _sizeStatesContainer.FindById<ContainerNode>("ContainerSize");
            _extraKey = _containerSize.FindById<BitmapTextNode>("ExtraKey");

            base.InitializeComponents();
        }

        public static class States
        {
            public const string BigIcon = "bigIcon";
            public const string SmallIcon = "smallIcon";
        }
    }
}
