/*
 * Crafting box inbox item contract: message, user, sender and box names, a benefit icon node, a
 * picture loaded asynchronously from a URL, a template view switch, and a button state that can be
 * resubscribed.
 */
using System;
using System.Threading.Tasks;
using Monosyne.MVC;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls
{
    public interface ICraftingBoxUiControl : IInboxUiControl, IScrollItem, IDisposable
    {
        void SetButtonState(bool isCollect);
        void SetCraftingBoxMessage(string message);
        void SetUserName(string name);
        void SetCraftingBoxSenderName(string name);
        void ReSubscribeButton();
        Task SetCraftingBoxPictureAsync(string imageUrl);
        void SetBenefitIcon(AbstractNode icon);
        void SetTemplateView(bool isText);
        void SetBoxName(string name);
    }
}
