namespace Slots.Common.Entities.Inbox
{
    /// <summary>
    /// An item of the player's inbox (a coupon, a gift, an offer); the inbox list binds one control to each.
    /// </summary>
    public interface IInboxEntity
    {
    }
}
