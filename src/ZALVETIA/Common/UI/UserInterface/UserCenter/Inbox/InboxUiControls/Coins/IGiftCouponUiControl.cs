/*
 * Gift coupon inbox item contract: coin amount, trimmed name text and a collect button that can be
 * turned on or off.
 */
using System;
using Monosyne.MVC;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls.Coins
{
    public interface IGiftCouponUiControl : IInboxUiControl, IScrollItem, IDisposable
    {
        bool CollectButtonEnabled { get; set; }

        void SetCoins(double value);

        void SetTrimmedNameTextArial(string value);
    }
}
