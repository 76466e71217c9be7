/*
 * Shows a purchased treat-points benefit. InitializeComponents finds the size-state container, its
 * ContainerSize child and the TreatPoints text node, and PostInitialize writes the amount into
 * that node. The big or small icon size is chosen by sending the events in States to the
 * container's state machine. ExtractContainer detaches ContainerSize for placement by the caller.
 */
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Slots.Common.Utils;

namespace ZALVETIA.Common.UI.UserInterface.Popups.PurchaseSuccessfulPopup
{
    [SceneResource("Popups/ItemPurchaseTreatPoints.object")]
    public class PurchaseTreatPointsBenefit : UiControl,
        IPurchaseBenefit
    {
        public PurchaseTreatPointsBenefit(AbstractNode rootNode)
            : base(rootNode)
        {
        }

        protected ControlNode _sizeStatesContainer;
        protected ContainerNode _containerSize;

        protected BitmapTextNode _treatPoints;

        public static class States
        {
            public const string BigIcon = "bigIcon";

            public const string SmallIcon = "smallIcon";
        }

        public void PostInitialize(int treatPointsAmount)
        {
            // The wheels benefit sets the numeric Number property; here the amount is instead
            // turned into text by ToShortenedString with argument 4.
            _treatPoints.TextRenderer.Text = treatPointsAmount.ToShortenedString(4);
        }

        public ContainerNode ExtractContainer()
        {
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

        protected override void InitializeComponents()
        {
            _sizeStatesContainer = _sceneObject.FindById<ControlNode>("sizeStatesContainer");
            // The text node is searched under ContainerSize, so ContainerSize has to be found
            // first.
            _containerSize = _sizeStatesContainer.FindById<ContainerNode>("ContainerSize");
            _treatPoints = _containerSize.FindById<BitmapTextNode>("TreatPoints");

            base.InitializeComponents();
        }
    }
}
