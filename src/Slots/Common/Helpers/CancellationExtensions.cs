using System;
using System.Threading;
using System.Threading.Tasks;

namespace Slots.Common.Helpers
{
    public static class CancellationExtensions
    {
        /// <summary>
        /// Stops waiting for the task when the token is cancelled (OperationCanceledException); the task itself
        /// goes on running. A task that ends first gives its own result or exception.
        /// </summary>
        public static async Task WithCancellation(this Task task, CancellationToken token)
        {
            await WithCancellation(WrapAsync(task), token).ConfigureAwait(false);
        }

        public static async Task<T> WithCancellation<T>(this Task<T> task, CancellationToken token)
        {
            if (task.IsCompleted || !token.CanBeCanceled)
            {
                return await task.ConfigureAwait(false);
            }

            token.ThrowIfCancellationRequested();
            var cancelled = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            using (token.Register(() => cancelled.TrySetResult(true)))
            {
                if (await Task.WhenAny(task, cancelled.Task).ConfigureAwait(false) != task)
                {
                    // The abandoned task's failure is observed so it is not reported as unobserved.
                    _ = task.ContinueWith(t => t.Exception, TaskContinuationOptions.OnlyOnFaulted);
                    throw new OperationCanceledException(token);
                }
            }

            return await task.ConfigureAwait(false);
        }

        private static async Task<bool> WrapAsync(Task task)
        {
            await task.ConfigureAwait(false);
            return true;
        }
    }
}
