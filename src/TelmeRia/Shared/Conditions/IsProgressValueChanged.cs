using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot;

namespace TelmeRia.Shared.Conditions
{
    /// <summary>
    /// Condition: the spin changed the progress of the given progressive state. A state missing from
    /// either response counts as no progress.
    /// </summary>
    public class IsProgressValueChanged<TResponse> : IResponseCondition<TResponse> where TResponse : SpinResponse
    {
        private readonly int _progressId;

        public IsProgressValueChanged(int progressId)
        {
            _progressId = progressId;
        }

        public bool IsSatisfied(TResponse current, TResponse previous) => GetProgress(current) != GetProgress(previous);

        private int GetProgress(TResponse response)
        {
            return response != null && response.TryGetProgressiveState(_progressId, out var state) ? state.currentProgress : 0;
        }
    }
}
