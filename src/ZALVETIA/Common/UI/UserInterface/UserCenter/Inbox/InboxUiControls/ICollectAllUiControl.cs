/*
 * Collect-all inbox row contract: gift counts and coin totals, singular and plural text switches,
 * a coins checkbox, a view style, and methods to unsubscribe the collect-all and gift-back
 * buttons.
 */
using System;
using Slots.Common;
using ZALVETIA.Common.UserInterface.UserCenter.Inbox;
using Monosyne.MVC;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls
{
    public interface ICollectAllUiControl : IInboxUiControl, IScrollItem, IDisposable
    {
        void CollectAllGiftBackBtn_Dis();
        /// <summary>
        /// The _One and _Many pairs switch between singular and plural wording, which fits a count
        /// of 1 against a count above 1.
        /// </summary>
        void GiftsCollectedSwitch_Many();
        void GiftsCollectedSwitch_One();
        void GiftsValueSwitch_Many();
        void GiftsValueSwitch_One();
        void SetCheckboxState(bool isCoinsVisible);
        void SetGiftsCollectedText(int value);
        void SetGiftsNumber(int value);
        void SetGiftsValueText(long value);
        void SetTotalCoinsCount(long value);
        void SetTotalCoinsText(long value);
        void SetViewStyle(InboxUiControlViewStyle viewStyle);
        void UnsubscribeCollectAllAndGiftBack();
        void UnsubscribeCollectAllButton();
    }
}
