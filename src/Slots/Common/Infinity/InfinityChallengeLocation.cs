namespace Slots.Common.Infinity
{
    /// <summary>
    /// A location of the infinity challenge map. The screens only pass it on; no member of it is read on the client side.
    /// </summary>
    public class InfinityChallengeLocation
    {
    }
}
