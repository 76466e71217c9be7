/*
 * Provides an awaitable auto-reset event. Each Set releases one waiter in FIFO order. With no
 * waiter, Set leaves the event signaled, so the next WaitAsync completes at once and resets it.
 * Repeated Sets with no waiter collapse into a single signal.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Nucleus.Types
{
    public class AsyncAutoResetEvent
    {
        private readonly Queue<TaskCompletionSource<object>> _waits = new Queue<TaskCompletionSource<object>>();
        private volatile bool _state;

        public AsyncAutoResetEvent(bool initialState)
        {
            _state = initialState;
        }

        public Task WaitAsync()
        {
            lock (_waits)
            {
                if (_state)
                {
                    _state = false;
                    return Task.CompletedTask;
                }
                // Continuations run asynchronously, so a waiter's code does not run inline inside
                // Set's SetResult call.
                var tcs = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);
                _waits.Enqueue(tcs);
                return tcs.Task;
            }
        }

        public void Set()
        {
            TaskCompletionSource<object> toRelease = null;
            lock (_waits)
            {
                if (_waits.Count > 0)
                {
                    toRelease = _waits.Dequeue();
                }
                else
                {
                    if (!_state)
                    {
                        _state = true;
                    }
                }
            }
            // The waiter is released outside the lock, after the queue has been updated.
            toRelease?.SetResult(true);
        }
    }
}
