/*
 * Helpers for tasks that are not always awaited. AvoidUnobserved attaches a continuation that runs
 * only on fault and logs the exception, so the fault is observed, and the With* variants do the
 * same and return the task for chaining. WithCancellation lets a caller stop waiting through a
 * token, AwaitCompletion races a task against a timeout, and HandleAlreadyCompletedTask turns a
 * finished task into an OperationCanceledException.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Nucleus.Logging;

namespace Nucleus.Extensions
{
    public static class InternalTaskExtensions
    {
        private static readonly Logger Log = LogManager.GetLogger("InternalTaskExtensions");

        internal static void AvoidUnobserved(this Task task, LogContext logContext)
        {
            task.ContinueWith(p => Log.Warn(logContext, "Task is faulted", p.Exception), TaskContinuationOptions.OnlyOnFaulted);
        }

        internal static Task WithAvoidUnobserved(this Task task, LogContext logContext)
        {
            task.AvoidUnobserved(logContext);

            return task;
        }

        internal static Task<T> WithAvoidUnobserved<T>(this Task<T> task, LogContext logContext)
        {
            task.AvoidUnobserved(logContext);

            return task;
        }

        internal static Task<T> WithCancellation<T>(this Task<T> task, LogContext logContext, CancellationToken cancellationToken)
        {
            task.AvoidUnobserved(logContext);

            if (!cancellationToken.CanBeCanceled)
            {
                return task;
            }

            // The continuation is tied to the token, so the returned task can end canceled while
            // the original keeps running; otherwise GetResult returns the original's result or
            // rethrows its exception.
            return task.ContinueWith(t => t.GetAwaiter().GetResult(), cancellationToken,
                TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);
        }

        internal static async Task HandleAlreadyCompletedTask(Task task)
        {
            try
            {
                await task.ConfigureAwait(false);
            }
            catch (OperationCanceledException ex)
            {
                throw new OperationCanceledException("Connection completion source canceled from outside", ex);
            }
            catch (Exception e)
            {
                throw new OperationCanceledException("Connection completion source canceled from outside. Unexpected case!", e);
            }

            // Reached when the awaited task succeeded, so every path through this method ends in
            // OperationCanceledException.
            throw new OperationCanceledException("Connection completion source canceled from outside");
        }

        internal static async Task AwaitCompletion(Task task, string key, LogContext logContext, TimeSpan timeout)
        {
            // A null task is treated as already finished.
            if (task == null)
            {
                return;
            }

            var cts = new CancellationTokenSource();
            Task timeoutTask = Task.Delay(timeout, cts.Token);
            // Example: with a 5 s timeout, a task that ends at 2 s wins the race; one still
            // running at 5 s loses, and TimeoutException is thrown while the task keeps running
            // with a fault logger attached.
            if (await Task.WhenAny(task, timeoutTask).ConfigureAwait(false) == timeoutTask)
            {
                task.AvoidUnobserved(logContext);
                Log.Info(logContext, $"Waiting for {key} timed out after {timeout.TotalMilliseconds}ms.");

                throw new TimeoutException($"Waiting for {key} timed out");
            }
            // Cancelling the source stops the pending delay once the task has won the race.
            cts.Cancel();

            try
            {
                await task.ConfigureAwait(false);
            }
            catch (OperationCanceledException ex)
            {
                Log.Info(logContext, $"Waiting for {key} canceled.");

                // A canceled task is reported as a TimeoutException with the cancellation as inner
                // exception; any other fault propagates unchanged.
                throw new TimeoutException($"Waiting for {key} canceled", ex);
            }
        }
    }
}
