/*
 * Fills in and resizes the coins entry of the purchase-success popup, which is built from the
 * scene resource named in the attribute. InitializeComponents resolves a chain of nodes:
 * sizeStatesContainer, then its ContainerSize child, then CoinsText inside that. After that,
 * PostInitialize writes the amount, the two size methods switch the outer state machine between
 * the big and small icon layouts, and ExtractContainer hands the content to a caller. All node
 * fields stay null until InitializeComponents has run.
 */
using Monosyne.Ext;
using Slots.Common.Utils;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Popups.PurchaseSuccessfulPopup
{
    [SceneResource("Popups/itemPurchaseCoins.object")]
    public class PurchaseCoinsBenefit : UiControl, IPurchaseBenefit
    {
        public PurchaseCoinsBenefit(AbstractNode node) : base(node)
        {
        }

        public void PostInitialize(long coins)
        {
            // The long goes through the ToShortenedString extension with 4 and the "#,0" pattern,
            // not through a plain ToString.
            _coinsText.TextRenderer.Text = coins.ToShortenedString(4, "#,0");
        }

        public ContainerNode ExtractContainer()
        {
            // ContainerSize leaves its state-driven parent, and CoinsText goes with it because it
            // was looked up inside ContainerSize.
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
        protected BitmapTextNode _coinsText;

        #endregion protected Nodes

        #region protected override methods

        protected override void InitializeComponents()
        {
            _sizeStatesContainer = _sceneObject.FindById<ControlNode>("sizeStatesContainer");
            _containerSize = _sizeStatesContainer.FindById<ContainerNode>("ContainerSize");
            _coinsText = _containerSize.FindById<BitmapTextNode>("CoinsText");
            base.InitializeComponents();
        }

        #endregion protected override methods

        /// <summary>
        /// These event names are sent to the sizeStatesContainer state machine, so they have to
        /// match the states that the scene resource defines.
        /// </summary>
        public static class States
        {
            public const string BigIcon = "bigIcon";
            public const string SmallIcon = "smallIcon";
        }
    }
}
