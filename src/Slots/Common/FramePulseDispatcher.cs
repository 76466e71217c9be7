/*
 * Hands actions to the frame loop: any caller enqueues an action and gets a task, and each pulse
 * drains the whole queue, completing or faulting each task. It subscribes to the pulse in its
 * constructor and unsubscribes on Dispose; work queued after that never runs.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Monosyne;

namespace Slots.Common
{
    /// <summary>
    /// Queues actions and runs them, in order, at the next frame pulse.
    /// </summary>
    public class FramePulseDispatcher : IDispatcher, IDisposable
    {
        private readonly IFramePulse _framePulse;
        private readonly object _sync = new object();
        private readonly Queue<(Action Action, TaskCompletionSource<bool> Done)> _queue =
            new Queue<(Action, TaskCompletionSource<bool>)>();

        public FramePulseDispatcher(IFramePulse framePulse)
        {
            _framePulse = framePulse;
            _framePulse.FramePulsate += OnFramePulse;
        }

        public Task ToGameThreadAsync(Action action)
        {
            // Continuations run asynchronously, so awaiting code does not resume inside the drain
            // loop.
            var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            lock (_sync) _queue.Enqueue((action, done));
            return done.Task;
        }

        private void OnFramePulse(float elapsed)
        {
            // An action enqueued by a running action is dequeued in the same pulse, because the
            // loop stops only when the queue is empty.
            while (true)
            {
                (Action Action, TaskCompletionSource<bool> Done) item;
                lock (_sync)
                {
                    if (_queue.Count == 0) return;
                    item = _queue.Dequeue();
                }
                try
                {
                    item.Action();
                    item.Done.SetResult(true);
                }
                catch (Exception e)
                {
                    // A throwing action faults only its own task; the loop goes on with the next
                    // one.
                    item.Done.SetException(e);
                }
            }
        }

        public void Dispose()
        {
            _framePulse.FramePulsate -= OnFramePulse;
        }
    }
}
