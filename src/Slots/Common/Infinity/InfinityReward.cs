namespace Slots.Common.Infinity
{
    /// <summary>
    /// A reward won in an infinity challenge game. The screens only pass it on; no member of it is read on the client side.
    /// </summary>
    public class InfinityReward
    {
    }
}
