using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace RemoteResources
{
    /// <summary>
    /// Synchronization context owned by one thread: Post and Send queue work items, and the owning
    /// thread runs them when it calls Process. Send from the owning thread runs inline.
    /// </summary>
    public class ThreadSyncContext : SynchronizationContext
    {
        private readonly Queue<IWorkItem> _queue = new Queue<IWorkItem>();
        private int _threadId = -1;

        public void AssignThread()
        {
            _threadId = Environment.CurrentManagedThreadId;
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            Enqueue(new PostItem(d, state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Environment.CurrentManagedThreadId == _threadId)
            {
                d(state);
                return;
            }

            using (var item = new SendItem(d, state))
            {
                Enqueue(item);
                item.Wait();
            }
        }

        /// <summary>
        /// Runs every item queued so far; an exception from a posted item ends the call.
        /// </summary>
        public void Process()
        {
            while (true)
            {
                IWorkItem item;
                lock (_queue)
                {
                    if (_queue.Count == 0)
                        return;
                    item = _queue.Dequeue();
                }
                item.Execute();
            }
        }

        protected virtual void Enqueue(IWorkItem workItem)
        {
            lock (_queue)
            {
                _queue.Enqueue(workItem);
            }
        }

        private class PostItem : IWorkItem
        {
            private readonly SendOrPostCallback _callback;
            private readonly object _state;

            public PostItem(SendOrPostCallback callback, object state)
            {
                _callback = callback;
                _state = state;
            }

            public void Execute()
            {
                _callback(_state);
            }
        }

        /// <summary>
        /// The sender waits until the item ran; an exception is rethrown on the sender's thread,
        /// not on the owning thread.
        /// </summary>
        private class SendItem : IWorkItem, IDisposable
        {
            private readonly SendOrPostCallback _callback;
            private readonly object _state;
            private readonly ManualResetEventSlim _done = new ManualResetEventSlim(false);
            private ExceptionDispatchInfo _error;

            public SendItem(SendOrPostCallback callback, object state)
            {
                _callback = callback;
                _state = state;
            }

            public void Execute()
            {
                try
                {
                    _callback(_state);
                }
                catch (Exception e)
                {
                    _error = ExceptionDispatchInfo.Capture(e);
                }
                finally
                {
                    _done.Set();
                }
            }

            public void Wait()
            {
                _done.Wait();
                _error?.Throw();
            }

            public void Dispose()
            {
                _done.Dispose();
            }
        }
    }
}
