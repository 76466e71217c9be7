using System;
using System.Threading;
using System.Threading.Tasks;

namespace Core.Utils
{
    /// <summary>
    /// Task helpers shared by the game and its platform code.
    /// </summary>
    public static class TaskUtils
    {
        public static Task CompletedTask => Task.CompletedTask;

        /// <summary>
        /// Runs the work on the thread pool, off the calling (UI or game) thread.
        /// </summary>
        public static Task Run(Action action)
        {
            return Task.Run(action);
        }

        /// <summary>
        /// Completes with the argument of the first raise of the event; the handler is removed
        /// then, or when the token is cancelled, which cancels the task.
        /// </summary>
        public static Task<T> FromEvent<T>(Action<Action<T>> subscribe, Action<Action<T>> unsubscribe, CancellationToken token)
        {
            var completionSource = new TaskCompletionSource<T>();
            CancellationTokenRegistration registration = default(CancellationTokenRegistration);
            Action<T> handler = null;
            handler = value =>
            {
                unsubscribe(handler);
                registration.Dispose();
                completionSource.TrySetResult(value);
            };

            subscribe(handler);
            registration = token.Register(() =>
            {
                unsubscribe(handler);
                completionSource.TrySetCanceled(token);
            });
            return completionSource.Task;
        }
    }
}
