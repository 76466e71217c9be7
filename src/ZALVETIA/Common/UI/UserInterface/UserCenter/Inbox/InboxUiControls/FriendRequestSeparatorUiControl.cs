/*
 * A list row that separates friend requests in the inbox; it looks up only its root node, and its
 * one behaviour is disposing the Strategy when the control is disposed.
 */
using ZALVETIA.Common.UI.Model.Inbox;
using Monosyne.Scene.V3;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls
{
    /// <summary>
    ///     UiControl FriendRequestSeparatorUiControl,
    ///     <br />
    ///     located at 'UserInbox/TabContentPane/friend_requests_separator.object'
    /// </summary>
    [NotUniquePerMoment(2)]
    [SceneResource("UserInbox/TabContentPane/friend_requests_separator.object")]
    public sealed class FriendRequestSeparatorUiControl : ScrollItemUiControl, IFriendRequestSeparatorUiControl
    {
        protected ControlNode _root;

        public IInboxItemHandlingStrategy Strategy { get; set; }

        public FriendRequestSeparatorUiControl(ContainerNode root) : base(root)
        {
        }

        /// <summary>
        /// Strategy is disposed only on the explicit dispose path and without a null check, so it
        /// is expected to be set first.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Strategy.Dispose();
            }

            base.Dispose(disposing);
        }

        protected override void InitializeComponents()
        {
            _root = _sceneObject.FindById<ControlNode>("root");
            base.InitializeComponents();
        }
    }
}
