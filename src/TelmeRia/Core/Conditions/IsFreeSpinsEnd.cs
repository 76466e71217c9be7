using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Core.Conditions
{
    /// <summary>
    /// Condition: returns true if game is at the end of free spins
    /// </summary>
    public class IsFreeSpinsEnd<TResponse> :
        IResponseCondition<TResponse>
        where TResponse : SpinResponse
    {
        /// <summary>
        /// Needs a previous response. Satisfied on the first spin whose free-spin count is zero
        /// after one that was above zero.
        /// </summary>
        public bool IsSatisfied(TResponse current, TResponse previous) =>
            previous != null &&
            current.FreeSpins.Count == 0 &&
            previous.FreeSpins.Count > 0;
    }
}
