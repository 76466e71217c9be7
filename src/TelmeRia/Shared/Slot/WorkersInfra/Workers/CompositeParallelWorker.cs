/*
 * Starts every child worker at once with the same token and finishes when all of them have
 * finished. With no workers, the returned task is already complete.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Shared.Slot.WorkersInfra.Workers
{
    public class CompositeParallelWorker : IWorker
    {
        private readonly IEnumerable<IWorker> _workers;

        public CompositeParallelWorker(params IWorker[] workers)
        {
            _workers = workers;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            return Task.WhenAll(_workers.Select(w => w.DoWorkAsync(token)));
        }
    }
}
