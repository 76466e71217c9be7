/*
 * Classifies a spin as regular when neither injected free-spin nor respin condition holds for the
 * same response pair.
 */
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Core.Conditions
{
    /// <summary>
    /// Condition: returns true if spin is regular: not free spins, not respins, etc..
    /// </summary>
    public class IsRegularSpin<TResponse> :
        IResponseCondition<TResponse>
        where TResponse : SpinResponse
    {
        private readonly IResponseCondition<TResponse> _freeSpinCondition;
        private readonly IResponseCondition<TResponse> _reSpinCondition;

        /// <summary>
        /// Conditions are stored unchecked for later calls.
        /// </summary>
        public IsRegularSpin(IResponseCondition<TResponse> freeSpinCondition, IResponseCondition<TResponse> reSpinCondition)
        {
            this._freeSpinCondition = freeSpinCondition;
            this._reSpinCondition = reSpinCondition;
        }

        /// <summary>
        /// Both conditions see identical current and previous; the second runs only if the first is
        /// false.
        /// </summary>
        public bool IsSatisfied(TResponse current, TResponse previous) =>
            !_freeSpinCondition.IsSatisfied(current, previous) && !_reSpinCondition.IsSatisfied(current, previous);
    }
}
