/*
 * Scene control for the status points benefit. It finds its nodes in InitializeComponents and
 * writes the points and the optional status badge in PostInitialize. It lets the caller detach the
 * size container and switches size states with the names PurchaseExtraKeysBenefit defines.
 */
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Managers.TotalRewardSocial;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Popups.PurchaseSuccessfulPopup
{
    /// <summary>
    /// Status points item showing the bought points, its badge in the state of the player's Total Rewards status
    /// when there is one; laid out as the other extra items.
    /// </summary>
    [SceneResource("Popups/ItemPurchaseStatusPoints.object")]
    public class PurchaseStatusPointBenefit : UiControl, IPurchaseBenefit
    {
        protected ControlNode _sizeStatesContainer;
        protected ContainerNode _containerSize;
        protected BitmapTextNode _statusPointsText;
        protected ControlNode _status;

        public PurchaseStatusPointBenefit(AbstractNode node) : base(node)
        {
        }

        public void PostInitialize(int statusPoints, TrsStatusType? trsStatus)
        {
            _statusPointsText.TextRenderer.Text = statusPoints.ToCommaSeparatedString();
            // The badge shows only when a status is given; with null it is hidden and keeps
            // whatever state it had.
            _status.Visible = trsStatus.HasValue;
            if (trsStatus.HasValue)
                _status.StateMachine.SendEvent(trsStatus.Value.ToString());
        }

        public ContainerNode ExtractContainer()
        {
            // Detaches the size container and returns it for the caller to place elsewhere.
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
            _sizeStatesContainer = _sceneObject.FindById<ControlNode>("sizeStatesContainer");
            _containerSize = _sizeStatesContainer.FindById<ContainerNode>("ContainerSize");
            _statusPointsText = _containerSize.FindById<BitmapTextNode>("StatusPointsText");
            // Status is looked up inside ContainerSize, like the points text, so extracting the
            // container takes the badge along.
            _status = _containerSize.FindById<ControlNode>("Status");
            base.InitializeComponents();
        }
    }
}
