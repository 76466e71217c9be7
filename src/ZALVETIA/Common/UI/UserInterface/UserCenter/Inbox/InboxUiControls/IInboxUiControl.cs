/*
 * Base contract for inbox scroll items, each carrying a settable item handling strategy.
 */
using System;
using Monosyne.MVC;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls
{
    public interface IInboxUiControl : IScrollItem, IDisposable
    {
        Model.Inbox.IInboxItemHandlingStrategy Strategy { get; set; }
    }
}
