/*
 * Special offer inbox item contract with name, price, coin amount message and TRS amount, and a
 * way to disable the buy button.
 */
using System;
using Monosyne.MVC;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls
{
    public interface ILanriroBonusSpecialOfferUiControl : IInboxUiControl, IScrollItem, IDisposable
    {
        void SetPersonalOfferBuyButtonStateDisable();
        void SetPersonalOfferCoinsAmountMessage(double value);
        void SetPersonalOfferName(string name);
        void SetPersonalOfferPrice(double price);
        void SetPersonalOfferTRSAmount(int value);
    }
}
