/*
 * Bit flags for inbox icon contents; flags combine, e.g. Coins | Bonus = 1 | 4 = 5.
 */
using System;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox
{
    [Flags]
    public enum InboxIconType
    {
        None = 0,
        Coins = 1 << 0,
        Coupon = 1 << 1,
        Bonus = 1 << 2,
    }
}
