/*
 * Progress listener that ignores the progress data itself and only plays the companion's progress
 * reaction at whatever level the companion already holds.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Slot.Slot.Slot278.Progress.Data;

namespace TelmeRia.Slot.Slot.Slot278.Companion
{
    public class Slot278CompanionReactionOnProgressController : IProgress<Slot278GlobalProgressData>
    {
        private readonly ISlot278CompanionController _companionController;

        public Slot278CompanionReactionOnProgressController(ISlot278CompanionController companionController)
        {
            _companionController = companionController;
        }

        /// <summary>
        /// Does nothing, so applying progress without animation leaves the companion untouched
        /// through this listener.
        /// </summary>
        public void SetProgress(Slot278GlobalProgressData data)
        {
        }

        public Task SetProgressAsync(Slot278GlobalProgressData data, CancellationToken token)
        {
            return _companionController.ReactToProgressAsync(token);
        }
    }
}
