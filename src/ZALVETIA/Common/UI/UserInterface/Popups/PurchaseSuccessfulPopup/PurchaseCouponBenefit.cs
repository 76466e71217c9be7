/*
 * Shows the coupon entry of the purchase-success popup. InitializeComponents finds
 * sizeStatesContainer, its ContainerSize child and the PromoCodePercent text inside it.
 * PostInitialize writes the discount number, the size methods switch the layout state, and
 * ExtractContainer gives the content to a caller. The node fields are null until
 * InitializeComponents has run.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Popups.PurchaseSuccessfulPopup
{
    [SceneResource("Popups/ItemPurchaseCoupon.object")]
    public class PurchaseCouponBenefit : UiControl, IPurchaseBenefit
    {
        public PurchaseCouponBenefit(AbstractNode node) : base(node)
        {
        }

        public void PostInitialize(double percent)
        {
            // Plain ToString uses the current culture and adds no percent sign, so 15.5 becomes
            // "15.5" or "15,5" depending on the culture.
            _promoCodePercent.TextRenderer.Text = percent.ToString();
        }

        public ContainerNode ExtractContainer()
        {
            // Detaching ContainerSize takes PromoCodePercent with it, because that node was found
            // inside ContainerSize.
            _sizeStatesContainer.RemoveChild(_containerSize);
            return _containerSize;
        }

        #region States machine events

        public void SizeStatesContainer_BigIcon()
        {
            _sizeStatesContainer.StateMachine.SendEvent(States.BigIcon);
        }

        public void SizeStatesContainer_SmallIcon()
        {
            _sizeStatesContainer.StateMachine.SendEvent(States.SmallIcon);
        }

        #endregion States machine events

        #region protected Nodes

        protected ControlNode _sizeStatesContainer;
        protected ContainerNode _containerSize;
        protected BitmapTextNode _promoCodePercent;

        #endregion protected Nodes

        #region protected override methods

        protected override void InitializeComponents()
        {
            _sizeStatesContainer = _sceneObject.FindById<ControlNode>("sizeStatesContainer");
            _containerSize = _sizeStatesContainer.FindById<ContainerNode>("ContainerSize");
            _promoCodePercent = _containerSize.FindById<BitmapTextNode>("PromoCodePercent");
            base.InitializeComponents();
        }

        #endregion protected override methods

        /// <summary>
        /// These event names go to sizeStatesContainer and have to match its states in the scene
        /// resource.
        /// </summary>
        public static class States
        {
            public const string BigIcon = "bigIcon";
            public const string SmallIcon = "smallIcon";
        }
    }
}
