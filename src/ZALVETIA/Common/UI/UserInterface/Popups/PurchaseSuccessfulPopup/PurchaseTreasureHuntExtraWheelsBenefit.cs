/*
 * Shows a purchased extra-wheels benefit. InitializeComponents finds the size-state container, its
 * ContainerSize child, and the count and label nodes under it. PostInitialize writes the wheel
 * count and picks the singular or plural label. Size and label changes are made by sending the
 * event names in States to the nodes' state machines. ExtractContainer detaches ContainerSize so
 * the caller can place it elsewhere.
 */
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Popups.PurchaseSuccessfulPopup
{
    [SceneResource("Popups/treasureHunt.object")]
    public class PurchaseTreasureHuntExtraWheelsBenefit : UiControl, IPurchaseBenefit
    {
        public PurchaseTreasureHuntExtraWheelsBenefit(AbstractNode rootNode)
            : base(rootNode)
        {
        }

        protected ControlNode _sizeStatesContainer;
        protected ContainerNode _containerSize;

        protected BitmapTextNode _extraWheels;
        protected ControlNode _treasureHunt_txt;

        /// <summary>
        /// Event names sent to the state machines of the size container and the label node.
        /// </summary>
        public static class States
        {
            public const string BigIcon = "bigIcon";
            public const string SmallIcon = "smallIcon";
            public const string Wheel = "wheel";
            public const string Wheels = "wheels";
        }

        public void PostInitialize(int wheelsAmount)
        {
            _extraWheels.TextRenderer.Number = wheelsAmount;

            // Only counts above 1 use the plural label: 3 sends "wheels", while 1, 0 or a negative
            // count sends "wheel".
            if (wheelsAmount > 1)
                TreasureHuntTxt_Wheels();
            else
                TreasureHuntTxt_Wheel();
        }

        public ContainerNode ExtractContainer()
        {
            // After removal the returned node is no longer a child of the size container.
            _sizeStatesContainer.RemoveChild(_containerSize);

            return _containerSize;
        }

        public void SizeStatesContainer_BigIcon()
        {
            _sizeStatesContainer.StateMachine.SendEvent(States.BigIcon);
        }

        public void SizeStatesContainer_SmallIcon()
        {
            _sizeStatesContainer.StateMachine.SendEvent(States.SmallIcon);
        }

        public void TreasureHuntTxt_Wheel()
        {
            _treasureHunt_txt.StateMachine.SendEvent(States.Wheel);
        }

        public void TreasureHuntTxt_Wheels()
        {
            _treasureHunt_txt.StateMachine.SendEvent(States.Wheels);
        }

        protected override void InitializeComponents()
        {
            _sizeStatesContainer = _sceneObject.FindById<ControlNode>("sizeStatesContainer");
            // Each lookup searches under the node found before it, so this order is required;
            // base.InitializeComponents runs after all of them.
            _containerSize = _sizeStatesContainer.FindById<ContainerNode>("ContainerSize");

            _extraWheels = _containerSize.FindById<BitmapTextNode>("ExtraWheels");
            _treasureHunt_txt = _containerSize.FindById<ControlNode>("treasureHunt_txt");

            base.InitializeComponents();
        }
    }
}
