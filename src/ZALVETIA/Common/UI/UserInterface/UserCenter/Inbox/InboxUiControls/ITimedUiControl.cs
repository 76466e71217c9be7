/*
 * Contract for controls that show remaining time, set from a DateTime rather than a TimeSpan.
 */
using System;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls
{
    public interface ITimedUiControl
    {
        void SetRemainingTime(DateTime time);
    }
}
