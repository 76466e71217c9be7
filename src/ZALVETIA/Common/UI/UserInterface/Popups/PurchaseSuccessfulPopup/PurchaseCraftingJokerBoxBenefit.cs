/*
 * Displays the crafting box entry of the purchase-success popup, which has two separate state
 * machines. The one on sizeStatesContainer chooses the big or small layout, and the one on
 * treasureHunt_txt chooses the singular or plural wheel label. InitializeComponents resolves every
 * node. ExtractContainer detaches ContainerSize together with ExtraWheels and treasureHunt_txt,
 * since both were found inside it. PostInitialize only writes the number, so a caller picks the
 * label state separately.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Popups.PurchaseSuccessfulPopup
{
    [SceneResource("Popups/CraftingJokerBox.object")]
    public class PurchaseCraftingJokerBoxBenefit : UiControl, IPurchaseBenefit
    {
        public PurchaseCraftingJokerBoxBenefit(AbstractNode node) : base(node)
        {
        }

        public void PostInitialize(int amount)
        {
            // The int is printed as is, so 3 becomes "3". No label state is sent here, so
            // TreasureHuntTxt_Wheel or TreasureHuntTxt_Wheels has to be called to match the count.
            _extraWheels.TextRenderer.Text = amount.ToString();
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
        /// Label events go to the state machine of treasureHunt_txt, which is separate from the
        /// size states.
        /// </summary>
        public void TreasureHuntTxt_Wheel()
        {
            _treasureHunt_txt.StateMachine.SendEvent(States.Wheel);
        }

        public void TreasureHuntTxt_Wheels()
        {
            _treasureHunt_txt.StateMachine.SendEvent(States.Wheels);
        }

        #endregion States machine events

        #region protected Nodes

        protected ControlNode _sizeStatesContainer;
        protected ContainerNode _containerSize;
        protected BitmapTextNode _extraWheels;
        protected ControlNode _treasureHunt_txt;

        #endregion protected Nodes

        #region protected override methods

        protected override void InitializeComponents()
        {
            _sizeStatesContainer = _sceneObject.FindById<ControlNode>("sizeStatesContainer");
            _containerSize = _sizeStatesContainer.FindById<ContainerNode>("ContainerSize");
            _extraWheels = _containerSize.FindById<BitmapTextNode>("ExtraWheels");
            _treasureHunt_txt = _containerSize.FindById<ControlNode>("treasureHunt_txt");
            base.InitializeComponents();
        }

        #endregion protected override methods

        public static class States
        {
            public const string BigIcon = "bigIcon";
            public const string SmallIcon = "smallIcon";

            /// <summary>
            /// These are the event names for the treasureHunt_txt label, kept apart from the size
            /// events above.
            /// </summary>
            public const string Wheel = "wheel";
            public const string Wheels = "wheels";
        }
    }
}
