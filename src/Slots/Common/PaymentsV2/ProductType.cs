namespace Slots.Common.PaymentsV2
{
    /// <summary>
    /// What a purchase buys.
    /// </summary>
    public enum ProductType
    {
        Megabomb,
        Freeze,
        Coins
    }
}
