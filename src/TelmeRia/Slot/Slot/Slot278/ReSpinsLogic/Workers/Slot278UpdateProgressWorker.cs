/*
 * A worker step that hands the progress update to the progress controller. It returns that task,
 * so the chain waits for UpdateProgressAsync and passes it the cancellation token.
 */
namespace TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.Workers
{
    using System.Threading;
    using System.Threading.Tasks;
    using Shared.Slot.Components.ProgressAccumulator;
    using Shared.Slot.WorkersInfra.Workers;

    public class Slot278UpdateProgressWorker : IWorker
    {
        private readonly IProgressController _progress;

        public Slot278UpdateProgressWorker(IProgressController progress)
        {
            _progress = progress;
        }
        
        public Task DoWorkAsync(CancellationToken token)
        {
            return _progress.UpdateProgressAsync(token);
        }
    }
}
