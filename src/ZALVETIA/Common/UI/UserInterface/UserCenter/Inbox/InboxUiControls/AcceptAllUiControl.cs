/*
 * A scroll-list row for the inbox showing a pending count label, an accept-all button with a
 * confirmed count inside it, and a line sprite stretched to fill the gap between them.
 * InitializeComponents looks up the scene nodes by id, and OnInitialize wires the button click to
 * OnAcceptAllButtonClicked, passing along whatever Strategy holds. SetPendingInvite recomputes the
 * line from the current node sizes, so it has to run after the label text or button state changes.
 * The Up and Accepted callbacks forward their state names to the button's state machine.
 */
using System;

using ZALVETIA.Common.UI.Model.Inbox;

using Monosyne;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.MVC;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

using Slots.Common.Scene;
using Slots.Common.Scene.Resources;

using static ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls.AcceptAllUiControl;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls
{
    [SceneResource("UserInbox/TabContentPane/accept_all.object")]
    public sealed class AcceptAllUiControl : ScrollItemUiControl, IAcceptAllUiControl
    {
        #region Controls

        protected ControlNode _root;

        protected NinePatchNode _lineSprite;

        protected ButtonNode _acceptAllButton;

        protected BitmapTextNode _acceptAll;

        protected BitmapTextNode _accepted;
        #endregion Controls

        public event Action<IInboxItemHandlingStrategy> OnAcceptAllButtonClicked;

        public IInboxItemHandlingStrategy Strategy { get; set; }

        public static class States
        {
            public const string Up = "up";

            public const string Accepted = "accepted";
        }

        public AcceptAllUiControl(ContainerNode root) : base(root)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Strategy is read when the click happens, not when the handler is attached, so
            // reassigning it later still takes effect. With no subscribers, a click does nothing.
            _acceptAllButton.Clicked += () => OnAcceptAllButtonClicked?.Invoke(Strategy);
        }

        public void SetPendingInviteCount(double value)
        {
            _acceptAll.TextRenderer.Text = value.ToCommaSeparatedString();
        }

        public void SetConfirmedInviteCount(double value)
        {
            _accepted.TextRenderer.Text = value.ToCommaSeparatedString();
        }

        public void SetPendingInvite(bool isAccepted)
        {
            // Collapses the line to zero width and keeps its height before the new width is
            // measured.
            _lineSprite.BoundingRect = new Rectangle(new Size(0, _lineSprite.BoundingRect.Height));

            var acceptAllTextWidth = (int)_acceptAll.TextLineRenderer.TextBounds.Width;
            var acceptAllPositionX = (int)_acceptAll.TransformModel.Position.X;
            var backgroudWidth = _root.BoundingRect.Width;
            // Once accepted, the width of the inner accepted label is used in place of the whole
            // button.
            var buttonWith = isAccepted ? _accepted.BoundingRect.Width : _acceptAllButton.BoundingRect.Width;
            var acceptAllButtonPositionX = _acceptAllButton.TransformModel.Position.X;
            // This is the space between the button's right edge and the row's right edge. It
            // counts as zero in the accepted state.
            var acceptAllRightSideOffset = (int)(isAccepted ? 0 : backgroudWidth - acceptAllButtonPositionX - buttonWith);


            // Half of the space left after the label, the button and the right margin. For a row
            // 400 wide, a label at X 20 with text 100 wide, and a button 80 wide at X 280 that is
            // not accepted, the offset is 40 and the width is (400-20-100-80-40)/2 = 80.
            _lineSprite.BoundingRect = new Rectangle(new Size((backgroudWidth - acceptAllPositionX - acceptAllTextWidth - buttonWith - acceptAllRightSideOffset) / 2, _lineSprite.BoundingRect.Height));

            // Puts the center half the line's width past the end of the label text. In the example
            // above that gives 20+100+40 = 160, and Y stays unchanged.
            _lineSprite.TransformModel.Position = new Vector2D(acceptAllPositionX + acceptAllTextWidth + _lineSprite.BoundingRect.Width / 2, _lineSprite.TransformModel.Position.Y);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Strategy must be assigned by the time of a disposing call, since it is
                // dereferenced here without a null check.
                Strategy.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// State Machine Callback Accept button enter state
        /// </summary>
        public void AcceptAllButton_Up()
        {
            _acceptAllButton.StateMachine.SendEvent(States.Up);
        }

        /// <summary>
        /// State Machine Callback Accepted button enter state
        /// </summary>
        public void AcceptAllButton_Accepted()
        {
            _acceptAllButton.StateMachine.SendEvent(States.Accepted);
        }

        protected override void InitializeComponents()
        {
            _root = _sceneObject.FindById<ControlNode>("root");
            _lineSprite = _root.FindById<NinePatchNode>("LineSprite");
            _acceptAllButton = _root.FindById<ButtonNode>("AcceptAllButton");

            _acceptAll = _root.FindById<BitmapTextNode>("acceptAll");
            // The accepted label is a child of the button, not of the root.
            _accepted = _acceptAllButton.FindById<BitmapTextNode>("accepted");

            base.InitializeComponents();
        }
    }
}
