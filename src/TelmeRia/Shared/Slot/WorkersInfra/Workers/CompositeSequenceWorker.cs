/*
 * Runs the child workers one at a time in the order given, awaiting each before starting the next.
 * A fault stops the remaining workers.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Shared.Slot.WorkersInfra.Workers
{
    public class CompositeSequenceWorker : IWorker
    {
        private readonly IEnumerable<IWorker> _workers;

        public CompositeSequenceWorker(params IWorker[] workers)
        {
            _workers = workers;
        }

        public async Task DoWorkAsync(CancellationToken token)
        {
            foreach (var worker in _workers)
            {
                // The token is checked between workers, so a cancellation skips the remaining
                // workers even if the last worker ignored the token.
                token.ThrowIfCancellationRequested();
                
                await worker.DoWorkAsync(token);
            }
        }
    }
}
