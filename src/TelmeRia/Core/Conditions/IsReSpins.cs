/*
 * Decides whether a response belongs to a respin sequence, using the previous response when
 * present.
 */
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Core.Conditions
{
    /// <summary>
    /// Condition: returns true if spin is respin
    /// </summary>
    public class IsReSpins<TResponse> :
        IResponseCondition<TResponse>,
        ICondition<TResponse, TResponse>
        where TResponse : SpinResponse
    {
        public bool IsSatisfied(TResponse current, TResponse previous)
        {
            if (previous == null)
                return current.ReSpinCount > 0;

            // Previous 1, current 0 gives true: the final respin counts.
            return current.ReSpinCount >= 0 && previous.ReSpinCount > 0;
        }
    }
}
