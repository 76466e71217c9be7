/*
 * Detects the first response of a respin sequence.
 */
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Core.Conditions
{
    /// <summary>
    /// Condition: return true if respin is start
    /// </summary>
    public class IsReSpinsStart<TResponse> :
        IResponseCondition<TResponse>,
        ICondition<TResponse, TResponse>
        where TResponse : SpinResponse
    {
        public bool IsSatisfied(TResponse current, TResponse previous)
        {
            // With no previous response, any positive count is a start.
            if (previous == null)
                return current.ReSpinCount > 0;

            // Previous 0, current 3 gives true; previous 2, current 1 gives false.
            return current.ReSpinCount > 0 && previous.ReSpinCount == 0;
        }
    }
}
