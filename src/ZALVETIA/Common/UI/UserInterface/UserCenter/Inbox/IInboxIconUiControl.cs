/*
 * Contract for the disposable inbox icon: an inbox button, a tip count, a double friends gifts
 * timer and badge states, with MultiplierClicked carrying an int.
 */
using System;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox
{
    public interface IInboxIconUiControl : IDisposable
    {
        event Action<int> MultiplierClicked;

        ButtonNode InboxButton { get; }
        bool IsDisposed { get; }
        /// <summary>
        /// Write-only, so callers keep their own copy of the value.
        /// </summary>
        int Multiplier { set; }

        void SetTooltipMultiplier(int tooltipMultiplier);

        ControlNode DoubleFriendsGift { get; }

        void SetDoubleFriendsGiftsTimer(TimeSpan leftTime);
        void SetTipCount(int value);
        /// <summary>
        /// Each BadgesContainer method selects one named mix of gift, bonus and coupon badges, and
        /// BadgesContainer_Init is a separate state.
        /// </summary>
        void BadgesContainer_GiftBonusCoupon();
        void BadgesContainer_BonusCoupon();
        void BadgesContainer_GiftBonus();
        void BadgesContainer_GiftCoupon();
        void BadgesContainer_Coupon();
        void BadgesContainer_Bonus();
        void BadgesContainer_Gift();
        void BadgesContainer_Init();
    }
}
