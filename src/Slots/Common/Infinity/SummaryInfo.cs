namespace Slots.Common.Infinity
{
    /// <summary>
    /// What the player won in an infinity challenge, shown when it ends. The screens only pass it on; no member of it is read on the client side.
    /// </summary>
    public class SummaryInfo
    {
    }
}
