/*
 * Collectibles package inbox item contract: album content type, package name and message, user and
 * sender names, a picture loaded asynchronously from a URL, a text or picture template view, and
 * the open button's disabled state.
 */
using System;
using System.Threading.Tasks;
using Monosyne.MVC;
using Slots.Common.API.Model.Bonus.NewBonusDto;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls
{
    public interface ICollectiblesPackageUiControl : IInboxUiControl, IScrollItem, IDisposable
    {
        void SetButtonOpenPackageDisState(bool isCollect);
        void SetContentType(int albumId);
        void SetPackageName(string packageName);
        void SetPackageMessage(string message);
        void SetUserName(string name);
        void SetPackageSenderName(string name);
        void ReSubscribeButton();
        Task SetPackagePictureAsync(string imageUrl);
        void SetTemplateView(bool isText);
    }
}
