using System;
using System.Threading;
using System.Threading.Tasks;

namespace Messaging
{
    internal static class SemaphoreUtils
    {
        /// <summary>
        /// Waits for the semaphore; disposing the result releases it.
        /// </summary>
        public static async Task<IDisposable> LockAsync(SemaphoreSlim semaphore)
        {
            await semaphore.WaitAsync().ConfigureAwait(false);
            return new Releaser(semaphore);
        }

        public static IDisposable Lock(SemaphoreSlim semaphore)
        {
            semaphore.Wait();
            return new Releaser(semaphore);
        }

        private sealed class Releaser : IDisposable
        {
            private SemaphoreSlim _semaphore;

            public Releaser(SemaphoreSlim semaphore)
            {
                _semaphore = semaphore;
            }

            public void Dispose()
            {
                Interlocked.Exchange(ref _semaphore, null)?.Release();
            }
        }
    }
}
