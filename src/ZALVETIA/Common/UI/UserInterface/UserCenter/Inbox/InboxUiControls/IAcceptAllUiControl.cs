/*
 * Accept-all inbox row contract with pending and confirmed invite counts, both passed as doubles,
 * plus pending invite and accepted button states.
 */
using System;
using Monosyne.MVC;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls
{
    public interface IAcceptAllUiControl : IInboxUiControl, IScrollItem, IDisposable
    {
        void SetPendingInviteCount(double value);
        void AcceptAllButton_Accepted();
        void SetConfirmedInviteCount(double value);
        void SetPendingInvite(bool isAccepted);
    }
}
