using System;
using System.Threading;
using System.Threading.Tasks;

namespace Slots.Common.Helpers
{
    public static class TaskHelpers
    {
        /// <summary>
        /// A task that ends the first time the event fires: subscribe adds the handler, unsubscribe takes it
        /// off again once the event fired or the token was cancelled (then the task is cancelled).
        /// </summary>
        public static Task FromEvent(Action<Action> subscribe, Action<Action> unsubscribe,
            CancellationToken token = default)
        {
            if (token.IsCancellationRequested) return Task.FromCanceled(token);
            var source = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            Action handler = null;
            var detach = Listen(source, () => unsubscribe(handler), token);
            handler = () => detach(true);
            subscribe(handler);
            return source.Task;
        }

        /// <summary>
        /// As FromEvent, for an event that passes a value: the task gives the value of the first firing.
        /// </summary>
        public static Task<T> FromEvent<T>(Action<Action<T>> subscribe, Action<Action<T>> unsubscribe,
            CancellationToken token = default)
        {
            if (token.IsCancellationRequested) return Task.FromCanceled<T>(token);
            var source = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Action<T> handler = null;
            var detach = Listen(source, () => unsubscribe(handler), token);
            handler = detach;
            subscribe(handler);
            return source.Task;
        }

        public static Task WithCancellation(Task task, CancellationToken token) => task.WithCancellation(token);

        /// <summary>
        /// What the handler does when the event fires: takes itself off and gives the value. A cancelled
        /// token takes it off and cancels the task.
        /// </summary>
        private static Action<T> Listen<T>(TaskCompletionSource<T> source, Action unsubscribe, CancellationToken token)
        {
            var registration = token.Register(() =>
            {
                unsubscribe();
                source.TrySetCanceled(token);
            });
            return value =>
            {
                unsubscribe();
                registration.Dispose();
                source.TrySetResult(value);
            };
        }
    }
}
