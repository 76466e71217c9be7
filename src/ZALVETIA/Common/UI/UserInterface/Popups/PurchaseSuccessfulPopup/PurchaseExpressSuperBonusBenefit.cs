/*
 * Shows the express bonus entry of the purchase-success popup. InitializeComponents finds
 * sizeStatesContainer, its ContainerSize child and ExpressSuperBonusTxt. PostInitialize writes the
 * duration, the size methods switch the layout state, and ExtractContainer gives the content to a
 * caller. The fields stay null until InitializeComponents has run.
 */
using System;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Popups.PurchaseSuccessfulPopup
{
    [SceneResource("Popups/ExpressSuperBonus.object")]
    public class PurchaseExpressSuperBonusBenefit : UiControl, IPurchaseBenefit
    {
        public PurchaseExpressSuperBonusBenefit(AbstractNode node) : base(node)
        {
            
        }

        public void PostInitialize(TimeSpan duration)
        {
            // Hours is only the hours part of the TimeSpan, not its total, and the minutes are
            // dropped, so 3 hours 30 minutes gives "3".
            _expressSuperBonusTxt.TextRenderer.Text = duration.Hours.ToString();
        }

        public ContainerNode ExtractContainer()
        {
            // ExpressSuperBonusTxt lives inside ContainerSize, so it leaves together with the
            // detached container.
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
        protected BitmapTextNode _expressSuperBonusTxt;

        #endregion protected Nodes

        #region protected override methods

        protected override void InitializeComponents()
        {
            _sizeStatesContainer = _sceneObject.FindById<ControlNode>("sizeStatesContainer");
            _containerSize = _sizeStatesContainer.FindById<ContainerNode>("ContainerSize");
            _expressSuperBonusTxt = _containerSize.FindById<BitmapTextNode>("ExpressSuperBonusTxt");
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
