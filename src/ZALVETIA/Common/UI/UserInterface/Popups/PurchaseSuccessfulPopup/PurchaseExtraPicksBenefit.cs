/*
 * Shows the extra picks entry of the purchase-success popup. InitializeComponents finds
 * sizeStatesContainer, its ContainerSize child and the ExtraPicks text. PostInitialize writes the
 * pick count, the size methods switch the layout state, and ExtractContainer gives the content to
 * a caller. The fields stay null until InitializeComponents has run.
 */
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Popups.PurchaseSuccessfulPopup
{
    [SceneResource("Popups/ItemPurchaseExtraPick.object")]
    public class PurchaseExtraPicksBenefit : UiControl, IPurchaseBenefit
    {
        public PurchaseExtraPicksBenefit(AbstractNode node) : base(node)
        {
        }

        public void PostInitialize(int picksAmount)
        {
            // The count is formatted by the ToCommaSeparatedString extension, not by a plain
            // ToString.
            _extraPicks.TextRenderer.Text = picksAmount.ToCommaSeparatedString();
        }

        public ContainerNode ExtractContainer()
        {
            // ExtraPicks was found inside ContainerSize, so it leaves together with the detached
            // container.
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
        protected BitmapTextNode _extraPicks;

        #endregion protected Nodes

        #region protected override methods

        protected override void InitializeComponents()
        {
            _sizeStatesContainer = _sceneObject.FindById<ControlNode>("sizeStatesContainer");
            _containerSize = _sizeStatesContainer.FindById<ContainerNode>("ContainerSize");
            _extraPicks = _containerSize.FindById<BitmapTextNode>("ExtraPicks");
            base.InitializeComponents();
        }

        #endregion protected override methods

        /// <summary>
        /// These event names are sent to sizeStatesContainer and have to match its states in the
        /// scene resource.
        /// </summary>
        public static class States
        {
            public const string BigIcon = "bigIcon";
            public const string SmallIcon = "smallIcon";
        }
    }
}
