namespace Slots.Common.DeepLinks
{
    /// <summary>
    /// Where a deep link came from.
    /// </summary>
    public enum DeepLinkSources
    {
        Unknown,
        Facebook,
        Appboy,
        Notification
    }
}
