/*
 * Contract for a cashback bonus inbox item: setters for the message, name, picture, text view,
 * coin value and collect state, button subscription control, and a collect event that passes the
 * item's handling strategy.
 */
using System;
using System.Threading.Tasks;
using Monosyne.MVC;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls.Cashback
{
    public interface ICashbackBonusUiControl : IInboxUiControl, IScrollItem, IDisposable
    {
        event Action<Model.Inbox.IInboxItemHandlingStrategy> OnCollectCashbackBonusButtonClicked;
        void SetMessage(string message);
        void SetName(string name);
        Task SetPackagePictureAsync(string url);
        void SetTextView(bool hasText);
        void SetCoinsValue(double value);
        void SetCollectButtonState(bool isCollect);
        void SubscribeCollectButton();
        void UnsubscribeCollectButton();
    }
}
