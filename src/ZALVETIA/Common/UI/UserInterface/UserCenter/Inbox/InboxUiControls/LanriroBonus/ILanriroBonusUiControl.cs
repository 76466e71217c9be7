using System;
using System.Threading.Tasks;
using ZALVETIA.Common.UserInterface.UserCenter.Inbox;
using Monosyne.MVC;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls.LanriroBonus
{
    public interface ILanriroBonusUiControl : IInboxUiControl, IScrollItem, IDisposable
    {
        bool CollectButtonEnabled { get; set; }
        void SetAvaHolderState(InboxAvatarHolderState value);
        void SetCoins(double value);
        void SetTrimmedNameText(string value);

        /// <summary
        /// Sets the user picture asynchronously.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <returns>true if the picture for avaPlaceholder has been loaded, false otherwise.</returns>
        Task<bool> SetAvaHolderPictureAsync(string url);
    }
}
