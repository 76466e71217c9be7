using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Core.Conditions
{
    /// <summary>
    /// Condition: returns true if spin is scatter
    /// </summary>
    public class IsScatter<TResponse> :
        IResponseCondition<TResponse>
        where TResponse : SpinResponse
    {
        /// <summary>
        /// Reads only the current response's scatter flag.
        /// </summary>
        public bool IsSatisfied(TResponse current, TResponse previous) => current.IsScatter;
    }
}
