/*
 * Promocode inbox item contract; the percent is a ushort, so it spans 0 to 65535.
 */
using System;
using Slots.Common;
using Monosyne.MVC;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls.Promocodes
{
    public interface IPromocodeUiControl : IInboxUiControl, IScrollItem, IDisposable
    {
        void SetPercentValue(ushort value);
        void SetTrimmedPromocodeBonusName(string name);
    }
}
