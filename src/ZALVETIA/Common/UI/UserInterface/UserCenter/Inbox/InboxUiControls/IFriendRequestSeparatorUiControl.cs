using System;
using Monosyne.MVC;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls
{
    /// <summary>
    /// The inbox row that separates friend requests from the other items; it has nothing to show
    /// beyond its place in the list.
    /// </summary>
    public interface IFriendRequestSeparatorUiControl : IInboxUiControl, IScrollItem, IDisposable
    {
    }
}
