/*
 * Asks the progress controller to update its progress when the worker runs, then reports
 * completion at once. The cancellation token is not used.
 */
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot273.Progress.Workers
{
    public class Slot273UpdateProgressWorker : IWorker
    {
        private readonly IProgressController _progressController;

        public Slot273UpdateProgressWorker(IProgressController progressController)
        {
            _progressController = progressController;
        }

        /// <summary>
        /// The method is not async, so an exception from UpdateProgress is thrown directly to the
        /// caller rather than stored in a faulted task.
        /// </summary>
        public Task DoWorkAsync(CancellationToken token)
        {
            _progressController.UpdateProgress();
            return Task.CompletedTask;
        }
    }
}
