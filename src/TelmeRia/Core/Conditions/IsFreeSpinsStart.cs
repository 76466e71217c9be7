using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Core.Conditions
{
    /// <summary>
    /// Condition: returns true if game is at the start of free spins
    /// </summary>
    public class IsFreeSpinsStart<TResponse> :
        IResponseCondition<TResponse>
        where TResponse : SpinResponse
    {
        /// <summary>
        /// Looks only at the current response; previous is ignored and may be null.
        /// </summary>
        public bool IsSatisfied(TResponse current, TResponse previous) =>
#pragma warning disable CS0618 // Type or member is obsolete
            current.FreeSpins.Count > 0 && current.FreeSpins.IsBegin;
#pragma warning restore CS0618 // Type or member is obsolete
    }
}
