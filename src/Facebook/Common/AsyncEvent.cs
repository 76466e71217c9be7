/*
 * Event whose handlers return tasks: subscribing and unsubscribing swap one multicast delegate
 * without locks, and Fire awaits each handler in turn, in subscription order.
 */
using System;
using System.Threading;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Facebook.Common
{
    public class AsyncEvent
    {
        /// <summary>
        /// Starts with a no-op handler, so the delegate is never null and Fire works with no
        /// subscribers.
        /// </summary>
        private Func<Task> _fired = () => Task.FromResult(Unit.Nothing);

        public event Func<Task> Fired
        {
            add
            {
                Func<Task> original, current = _fired;
                do
                {
                    original = current;
                    Func<Task> combined = (Func<Task>)Delegate.Combine(original, value);
                    // Stores the new delegate only if no other thread changed the field since it
                    // was read; otherwise it loops with the fresh value.
                    current = Interlocked.CompareExchange(ref _fired, combined, original);
                } while (current != original);
            }
            remove
            {
                Func<Task> original, current = _fired;
                do
                {
                    original = current;
                    Func<Task> combined = (Func<Task>)Delegate.Remove(original, value);
                    current = Interlocked.CompareExchange(ref _fired, combined, original);
                } while (current != original);
            }
        }

        public async Task Fire()
        {
            // Reads the field once, so handlers added during Fire run only on the next call; an
            // exception from a handler stops the rest.
            IEnumerable<Func<Task>> invocationList = _fired.GetInvocationList().Cast<Func<Task>>();
            foreach (Func<Task> callback in invocationList)
            {
                await callback();
            }
        }
    }
}
