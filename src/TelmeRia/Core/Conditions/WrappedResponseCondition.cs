/*
 * Adapts a response condition into a parameterless condition by pulling the current and previous
 * responses from a provider at each check.
 */
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Core.Conditions
{
    /// <summary>
    /// Condition: returns true if inner response condition is satisfied
    /// </summary>
    public class WrappedResponseCondition<TResponse> :
        ICondition
        where TResponse : SpinResponse
    {
        private readonly IResponseProvider<TResponse> _responseProvider;
        private readonly IResponseCondition<TResponse> _innerCondition;

        public WrappedResponseCondition(IResponseProvider<TResponse> responseProvider, IResponseCondition<TResponse> innerCondition)
        {
            this._responseProvider = responseProvider;
            this._innerCondition = innerCondition;
        }

        /// <summary>
        /// Reads Current and Previous at call time, so the result follows the provider's latest
        /// state, not construction-time state.
        /// </summary>
        public bool IsSatisfied() =>
            _innerCondition.IsSatisfied(_responseProvider.Current, _responseProvider.Previous);
    }
}
