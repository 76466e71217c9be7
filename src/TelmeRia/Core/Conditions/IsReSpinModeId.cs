using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Core.Conditions
{
    /// <summary>
    /// Matches a fixed respin mode id given at construction. Only the current response is read.
    /// </summary>
    public class IsReSpinModeId<TResponse> :
        IResponseCondition<TResponse>
        where TResponse : SpinResponse
    {
        private readonly int _reSpinModeId;

        public IsReSpinModeId(int reSpinModeId)
        {
            this._reSpinModeId = reSpinModeId;
        }

        /// <summary>
        /// Returns true if the respin mode id of the current spin equals the defined one
        /// </summary>
        public bool IsSatisfied(TResponse current, TResponse previous) => current.ReSpinModeId == this._reSpinModeId;
    }
}
