/*
 * Shows the extra water entry of the purchase-success popup: a number text plus a label whose
 * singular or plural form is a state of water_txt. PostInitialize writes the amount and then picks
 * the label state. InitializeComponents resolves the four nodes, and ExtractContainer detaches
 * ContainerSize with the number and label inside it. The size methods drive a separate state
 * machine on sizeStatesContainer.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Popups.PurchaseSuccessfulPopup
{
    [SceneResource("Popups/ItemPurchaseExtraWaters.object")]
    public class PurchaseExtraWaterBenefitUiControl : UiControl, IPurchaseBenefit
    {
        public PurchaseExtraWaterBenefitUiControl(AbstractNode node) : base(node)
        {
        }

        public void PostInitialize(int waterAmount)
        {
            // The _extraWheels field, found under the id ExtraWheels, holds the water amount here,
            // and the amount is set through the Number property.
            _extraWheels.TextRenderer.Number = waterAmount;

            // Only exactly 1 gets the singular: 1 sends refill, while 0 and 3 both send refills.
            if (waterAmount != 1)
            {
                WaterTxt_Refills();
            }
            else
            {
                WaterTxt_Refill();
            }
        }

        public ContainerNode ExtractContainer()
        {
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

        /// <summary>
        /// Label events go to the state machine of water_txt, not to sizeStatesContainer.
        /// </summary>
        public void WaterTxt_Refill()
        {
            _water_txt.StateMachine.SendEvent(States.Refill);
        }

        public void WaterTxt_Refills()
        {
            _water_txt.StateMachine.SendEvent(States.Refills);
        }

        #endregion States machine events

        #region protected Nodes

        protected ControlNode _sizeStatesContainer;
        protected ContainerNode _containerSize;
        protected BitmapTextNode _extraWheels;
        protected ControlNode _water_txt;

        #endregion protected Nodes

        #region protected override methods

        protected override void InitializeComponents()
        {
            _sizeStatesContainer = _sceneObject.FindById<ControlNode>("sizeStatesContainer");
            _containerSize = _sizeStatesContainer.FindById<ContainerNode>("ContainerSize");
            _extraWheels = _containerSize.FindById<BitmapTextNode>("ExtraWheels");
            _water_txt = _containerSize.FindById<ControlNode>("water_txt");
            base.InitializeComponents();
        }

        #endregion protected override methods

        public static class States
        {
            public const string BigIcon = "bigIcon";
            public const string SmallIcon = "smallIcon";
            /// <summary>
            /// These are the label event names for water_txt, and they have to match its states in
            /// the scene resource.
            /// </summary>
            public const string Refill = "refill";
            public const string Refills = "refills";
        }
    }
}
