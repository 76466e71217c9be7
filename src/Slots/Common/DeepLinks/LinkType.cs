namespace Slots.Common.DeepLinks
{
    /// <summary>
    /// The kind of link a deep link arrived as.
    /// </summary>
    public enum LinkType
    {
        Unknown
    }
}
