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
        public static Task<IDisposable> LockAsync(SemaphoreSlim semaphore)
        {
            return global::Core.SemaphoreSlimExtensions.LockAsync(semaphore);
        }

        public static IDisposable Lock(SemaphoreSlim semaphore)
        {
            return global::Core.SemaphoreSlimExtensions.Lock(semaphore);
        }
    }
}
