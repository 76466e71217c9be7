/*
 * Extra picks control contract that holds its own handling strategy and raises OnClaimClicked with
 * a strategy; the button subscription is switched on and off by the two subscribe methods.
 */
using System;
using Monosyne.MVC;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls
{
    public interface IExtraPicksUiControl 
    {
        event Action<Model.Inbox.IInboxItemHandlingStrategy> OnClaimClicked;
        Model.Inbox.IInboxItemHandlingStrategy Strategy { get; set; }
        void SubscribeButton();
        void UnSubscribeButton();
        void SetExtraPicksAmount(int amount);
        void SetUserName(string name);
        void SetCollectButtonState();
    }
}
