namespace Slots.Common.Entities.Inbox
{
    /// <summary>
    /// A personal offer as the inbox lists it.
    /// </summary>
    public interface IPersonalOfferInboxInfo : IInboxEntity
    {
    }
}
