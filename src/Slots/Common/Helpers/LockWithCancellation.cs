using System;
using System.Threading;
using System.Threading.Tasks;
using Core;

namespace Slots.Common.Helpers
{
    /// <summary>
    /// Lets one piece of async work run at a time. Disposing the lock cancels every caller still waiting
    /// (their wait ends in OperationCanceledException); the one holding it finishes its work.
    /// </summary>
    public class LockWithCancellation : IDisposable
    {
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);
        private readonly CancellationTokenSource _disposed = new CancellationTokenSource();
        private CancellationTokenSource _lastWaiting;

        /// <summary>Waits for the lock; disposing the result lets the next caller in.</summary>
        public async Task<IDisposable> ExecuteWithCancellationAsync(ExecuteLockType type = ExecuteLockType.All)
        {
            using (var waiting = CancellationTokenSource.CreateLinkedTokenSource(_disposed.Token))
            {
                if (type == ExecuteLockType.Last)
                {
                    Interlocked.Exchange(ref _lastWaiting, waiting)?.Cancel();
                }
                try
                {
                    return await _semaphore.LockAsync(waiting.Token);
                }
                finally
                {
                    Interlocked.CompareExchange(ref _lastWaiting, null, waiting);
                }
            }
        }

        public void Dispose()
        {
            _disposed.Cancel();
        }
    }
}
