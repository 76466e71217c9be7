namespace Slots.Common.Infinity
{
    /// <summary>
    /// The reward a board of the infinity challenge gives, shown on its welcome board. The screens only pass it on; no member of it is read on the client side.
    /// </summary>
    public class BoardReward
    {
    }
}
