/*
 * Shows the extra mails entry of the purchase-success popup: a number text plus a label whose
 * singular or plural form is a state of water_txt. PostInitialize writes the count and picks the
 * label state itself. InitializeComponents resolves all four nodes. ExtractContainer detaches
 * ContainerSize with both the number and the label inside it. The size methods drive a separate
 * state machine on sizeStatesContainer.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Popups.PurchaseSuccessfulPopup
{
    [SceneResource("Popups/ItemPurchaseExtraMail.object")]
    public class PurchaseExtraMailsBenefit : UiControl, IPurchaseBenefit
    {
        public PurchaseExtraMailsBenefit(AbstractNode node) : base(node)
        {
        }

        public void PostInitialize(int mailsAmount)
        {
            // The count is set through the renderer's Number property, not as a formatted string.
            _extraMails.TextRenderer.Number = mailsAmount;
            // Only exactly 1 gets the singular: 1 sends the mail event, while 0 and 5 both send
            // mails.
            if (mailsAmount != 1)
            {
                WaterTxt_Mails();
            }
            else
            {
                WaterTxt_Mail();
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
        /// Label events go to the state machine of water_txt, which is separate from the size
        /// states.
        /// </summary>
        public void WaterTxt_Mail()
        {
            _water_txt.StateMachine.SendEvent(States.Mail);
        }

        public void WaterTxt_Mails()
        {
            _water_txt.StateMachine.SendEvent(States.Mails);
        }

        #endregion States machine events

        #region protected Nodes

        protected ControlNode _sizeStatesContainer;
        protected ContainerNode _containerSize;
        protected BitmapTextNode _extraMails;
        protected ControlNode _water_txt;

        #endregion protected Nodes

        #region protected override methods

        protected override void InitializeComponents()
        {
            _sizeStatesContainer = _sceneObject.FindById<ControlNode>("sizeStatesContainer");
            _containerSize = _sizeStatesContainer.FindById<ContainerNode>("ContainerSize");
            _extraMails = _containerSize.FindById<BitmapTextNode>("extraMails");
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
            public const string Mail = "mail";
            public const string Mails = "mails";
        }
    }
}
