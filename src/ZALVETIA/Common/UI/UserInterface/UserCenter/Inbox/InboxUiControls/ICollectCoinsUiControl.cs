/*
 * Minimal collect coins contract, not derived from IInboxUiControl: a coin value, the collect
 * button state and button subscription.
 */
using ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls.LanriroBonus;
using Monosyne.MVC;
using Slots.Common.API.Model.Bonus.NewBonusDto;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls
{
    public interface ICollectCoinsUiControl 
    {
        void SetCoinsValue(double value);
        void SetCollectButtonState(bool isCollect);
        void SubscribeButton();
    }
}
