/*
 * Builds progress data for one progressive id from the current spin response, marking it new when
 * the value dropped below the previously shown one.
 */
using TelmeRia.Core.ReelNetAPI;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot261.Progress
{
    public class Slot261ProgressDataProvider
    {
        private readonly int _progressId;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot261ProgressDataProvider(int progressId, IResponseProvider<SpinResponse> responseProvider)
        {
            _progressId = progressId;
            _responseProvider = responseProvider;
        }
        
        private ProgressiveState GetState()
        {
            return _responseProvider.Current.GetProgressiveState(_progressId);
        }

        public Slot261ProgressData GetData(int previousProgress)
        {
            var state = GetState();
            // A previous value of 8 and a current value of 2 give isNew true; equal or higher
            // values give false.
            var isNew = state.currentProgress < previousProgress;
            
            return new Slot261ProgressData(state.currentProgress, state.progressiveSize, isNew, state.nextProgressiveSize);
        }
    }
}
