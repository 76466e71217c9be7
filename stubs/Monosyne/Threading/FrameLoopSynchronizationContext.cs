// Stand-in for the engine's frame loop dispatcher: work posted to the game thread waits in a queue until the
// frame loop runs it at the start of the next Game.Tick; sent from the loop's own thread it runs at once.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Monosyne.Threading
{
    public class FrameLoopSynchronizationContext : SynchronizationContext
    {
        private readonly ConcurrentQueue<Action> _queue = new ConcurrentQueue<Action>();

        public FrameLoopSynchronizationContext(int managedThreadId)
        {
            ManagedThreadId = managedThreadId;
        }

        public int ManagedThreadId { get; }

        public override void Post(SendOrPostCallback d, object state) => _queue.Enqueue(() => d(state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Environment.CurrentManagedThreadId == ManagedThreadId)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                Exception error = null;
                _queue.Enqueue(() =>
                {
                    try { d(state); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                });
                done.Wait();
                if (error != null) throw error;
            }
        }

        public override SynchronizationContext CreateCopy() => this;

        /// <summary>Runs the work queued so far, with this context current; work it queues waits for the next run.</summary>
        public void RunQueued()
        {
            var previous = Current;
            SetSynchronizationContext(this);
            try
            {
                for (var count = _queue.Count; count > 0 && _queue.TryDequeue(out var action); count--) action();
            }
            finally
            {
                SetSynchronizationContext(previous);
            }
        }
    }
}
