/*
 * Scene control for the skip mission card benefit. InitializeComponents finds its nodes,
 * PostInitialize writes the card count, and the two size methods switch the states container
 * between big and small icon using the state names PurchaseExtraKeysBenefit defines.
 */
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Popups.PurchaseSuccessfulPopup
{
    /// <summary>
    /// Skip mission card item showing the bought card count, laid out as the other extra items.
    /// </summary>
    [SceneResource("Popups/ItemPurchaseSkipMissionCard.object")]
    public class PurchaseSkipMissionCardBenefit : UiControl, IPurchaseBenefit
    {
        protected ControlNode _sizeStatesContainer;
        protected ContainerNode _containerSize;
        protected BitmapTextNode _cardsText;

        public PurchaseSkipMissionCardBenefit(AbstractNode node) : base(node)
        {
        }

        public void PostInitialize(int cardAmount)
        {
            _cardsText.TextRenderer.Text = cardAmount.ToCommaSeparatedString();
        }

        public ContainerNode ExtractContainer()
        {
            // Detaches the size container from its states container and returns it, so the caller
            // can place the card's content in its own layout.
            _sizeStatesContainer.RemoveChild(_containerSize);
            return _containerSize;
        }

        public void SizeStatesContainer_BigIcon()
        {
            _sizeStatesContainer.StateMachine.SendEvent(PurchaseExtraKeysBenefit.States.BigIcon);
        }

        public void SizeStatesContainer_SmallIcon()
        {
            _sizeStatesContainer.StateMachine.SendEvent(PurchaseExtraKeysBenefit.States.SmallIcon);
        }

        protected override void InitializeComponents()
        {
            // Nodes are looked up before base.InitializeComponents, each inside the previous one,
            // so the scene must hold ContainerSize under sizeStatesContainer and CardsText under
            // ContainerSize.
            _sizeStatesContainer = _sceneObject.FindById<ControlNode>("sizeStatesContainer");
            _containerSize = _sizeStatesContainer.FindById<ContainerNode>("ContainerSize");
            _cardsText = _containerSize.FindById<BitmapTextNode>("CardsText");
            base.InitializeComponents();
        }
    }
}
