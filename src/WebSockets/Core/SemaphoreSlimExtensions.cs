using System;
using System.Threading;
using System.Threading.Tasks;

namespace WebSockets.Core
{
    internal static class SemaphoreSlimExtensions
    {
        /// <summary>
        /// Waits for the semaphore; disposing the result releases it.
        /// </summary>
        public static Task<IDisposable> LockAsync(this SemaphoreSlim semaphore, CancellationToken cancellationToken = default(CancellationToken))
        {
            return global::Core.SemaphoreSlimExtensions.LockAsync(semaphore, cancellationToken);
        }
    }
}
