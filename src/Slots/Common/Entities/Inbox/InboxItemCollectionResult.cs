namespace Slots.Common.Entities.Inbox
{
    /// <summary>
    /// What collecting an inbox item gave.
    /// </summary>
    public class InboxItemCollectionResult
    {
    }
}
