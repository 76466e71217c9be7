/*
 * Connects super-stack detection to its display. ShowAsync asks the detector for the super stack
 * in the current spin response, passes that description to the processor, and returns the
 * processor's task.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Common.SuperStack;

namespace TelmeRia.Slot.Slot.Slot282.StackedIcons
{
    class Slot282StackedIconController
    {
        private readonly Slot282StackedIconProcessor _stackedIconProcessor;
        private readonly ViewReelsSuperStackDetector _superStackDetector;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot282StackedIconController(Slot282StackedIconProcessor stackedIconProcessor,
            ViewReelsSuperStackDetector superStackDetector,
            IResponseProvider<SpinResponse> responseProvider)
        {
            _stackedIconProcessor = stackedIconProcessor;
            _superStackDetector = superStackDetector;
            _responseProvider = responseProvider;
        }

        public Task ShowAsync(CancellationToken token)
        {
            // The description is read at call time, so it reflects whichever response is current
            // when the worker runs.
            var stackedIconDescription = _superStackDetector.GetSuperStack(_responseProvider.Current);
            return _stackedIconProcessor.ShowStackedIconAsync(stackedIconDescription, token);
        }
    }
}
