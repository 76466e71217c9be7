namespace Slots.Common.PaymentsV2
{
    /// <summary>
    /// The kind of item a purchase or prize hands out.
    /// </summary>
    public enum SkuId
    {
        Unknown
    }
}
