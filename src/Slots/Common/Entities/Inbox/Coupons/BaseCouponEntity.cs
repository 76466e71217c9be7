namespace Slots.Common.Entities.Inbox.Coupons
{
    /// <summary>
    /// A coupon in the inbox: a gift sent by a friend or by the game.
    /// </summary>
    public abstract class BaseCouponEntity : IInboxEntity
    {
    }
}
