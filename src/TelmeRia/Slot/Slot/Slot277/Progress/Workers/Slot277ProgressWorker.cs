/*
 * A worker step that runs the progress controller's update and returns its task, so the worker
 * pipeline waits for the whole update and the stage token reaches it.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot277.Progress.Workers
{
    public class Slot277ProgressWorker : IWorker
    {
        private readonly IProgressController _progressController;

        public Slot277ProgressWorker(IProgressController progressController)
        {
            _progressController = progressController;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            return _progressController.UpdateProgressAsync(token);
        }
    }
}
