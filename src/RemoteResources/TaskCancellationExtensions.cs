using System;
using System.Threading;
using System.Threading.Tasks;
using XLog;

namespace RemoteResources
{
    public static class TaskCancellationExtensions
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("TaskCancellationExtensions");

        /// <summary>
        /// The condition is checked once, when this method is called, and not when the task
        /// completes.
        /// </summary>
        public static Task WithCancellationIf(this Task task, CancellationToken token, Func<bool> condition)
        {
            if (!condition())
            {
                return task;
            }

            return WithCancellation(task, token);
        }

        public static Task WithCancellationIf(this Task task, CancellationToken token, bool condition)
        {
            if (!condition)
            {
                return task;
            }

            return WithCancellation(task, token);
        }

        /// <summary>
        /// Allows you to stop waiting for a task early due to a CancellationToken.
        /// Note that this just stops waiting for the task to complete; it doesn't
        /// cancel the underlying operation.
        /// </summary>
        internal static async Task WithCancellation(this Task task, CancellationToken token)
        {
            //Handle the case where the task is already complete - this is necessary to ensure exception rethrows
            //Failing to do this will cause a failure to rethrow exceptions - leading to potential lost exceptions
            if (task.IsCompleted)
            {
                await task;
            }

            var tcs = new TaskCompletionSource<bool>();
            // The registration is disposed when this block exits, so a token canceled later does
            // not complete an orphaned source.
            using (token.Register(() => tcs.SetResult(true)))
            {
#pragma warning disable 4014
                // WhenAny never throws; the result is checked below so the task's own exception is
                // rethrown by awaiting it directly.
                await Task.WhenAny(task, tcs.Task);
#pragma warning restore 4014

                if (task.IsCompleted)
                {
                    await task;
                    return;
                }
                else if (tcs.Task.IsCompleted)
                {
                    Log.Warn("Task was forcibly canceled.");
                    // The abandoned task keeps running; its later failure is logged here so it is
                    // not lost.
                    AwaitComplete(task);

                    throw new OperationCanceledException();
                }

                Log.Warn("Task was forcibly canceled. Invalid state.");
                AwaitComplete(task);

                throw new OperationCanceledException("Invalid state.");
            }
        }

        public static Task<T> WithCancellationIf<T>(this Task<T> task, CancellationToken token, Func<bool> condition)
        {
            if (!condition())
            {
                return task;
            }

            return WithCancellation(task, token);
        }

        public static Task<T> WithCancellationIf<T>(this Task<T> task, CancellationToken token, bool condition)
        {
            if (!condition)
            {
                return task;
            }

            return WithCancellation(task, token);
        }

        /// <summary>
        /// Allows you to stop waiting for a task early due to a CancellationToken.
        /// Note that this just stops waiting for the task to complete; it doesn't
        /// cancel the underlying operation.
        /// </summary>
        internal static async Task<T> WithCancellation<T>(this Task<T> task, CancellationToken token)
        {
            //Handle the case where the task is already complete - this is necessary to ensure exception rethrows
            //Failing to do this will cause a failure to rethrow exceptions - leading to potential lost exceptions
            if (task.IsCompleted)
            {
                return await task;
            }

            var tcs = new TaskCompletionSource<bool>();
            using (token.Register(() => tcs.SetResult(true)))
            {
#pragma warning disable 4014
                await Task.WhenAny(task, tcs.Task);
#pragma warning restore 4014

                if (task.IsCompleted)
                {
                    return await task;
                }
                else if (tcs.Task.IsCompleted)
                {
                    Log.Warn("Task was forcibly canceled.");
                    AwaitComplete(task);

                    throw new OperationCanceledException();
                }

                Log.Warn("Task was forcibly canceled. Invalid state.");
                AwaitComplete(task);

                throw new OperationCanceledException("Invalid state.");
            }
        }

        /// <summary>
        /// async void is used so the caller does not wait. Every exception is caught inside,
        /// because one that escaped an async void method would crash the process.
        /// </summary>
        private static async void AwaitComplete(Task task)
        {
            Log.Info("Awaiting task completion.");

            try
            {
                await task.ConfigureAwait(false);
                Log.Info("Awaiting task completed.");
            }
            catch (Exception e)
            {
                Log.Warn("Awaiting task completed.", e);
            }
        }
    }
}
