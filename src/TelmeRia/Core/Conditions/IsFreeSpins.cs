using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Core.Conditions
{
    /// <summary>
    /// Condition: returns true if game is in free spins.
    /// </summary>
    public class IsFreeSpins<TResponse> :
        IResponseCondition<TResponse>,
        ICondition<TResponse, TResponse>
        where TResponse : SpinResponse
    {
        public bool IsSatisfied(TResponse current, TResponse previous)
        {
            // With no previous response, only the current free-spin count decides.
            if (previous == null)
                return current.FreeSpins.Count > 0;

            // The previous response decides here, so the spin where the count drops to zero still
            // counts as free spins.
            return current.FreeSpins.Count >= 0 && previous.FreeSpins.Count > 0;
        }
    }
}
