/*
 * Detects the response where a respin sequence finishes.
 */
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Core.Conditions
{
    /// <summary>
    /// Condition: returns true if respin is end
    /// </summary>
    public class IsReSpinsEnd<TResponse> :
        IResponseCondition<TResponse>
        where TResponse : SpinResponse
    {
        /// <summary>
        /// Count must fall from positive to zero with IsBonus and ProceedEvaluation false; previous
        /// is null-checked before use.
        /// </summary>
        public bool IsSatisfied(TResponse current, TResponse previous) =>
            current.ReSpinCount == 0
            && previous != null
            && previous.ReSpinCount > 0
            && !current.IsBonus &&
            !current.ProceedEvaluation;
    }
}
