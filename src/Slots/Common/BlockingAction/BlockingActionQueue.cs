/*
 * Runs asynchronous commands one at a time through a shared Instance. AddAction enqueues a command
 * under a lock and starts a runner when the queue is idle. RunAsync awaits each command in turn
 * and pulls the next one under the same lock. _running stays non-null from the moment a command
 * starts until the queue drains, and IsBusy reports exactly that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using XLog;

namespace Slots.Common.BlockingAction
{
    /// <summary>
    /// Runs blocking actions one after another, in the order they were added.
    /// </summary>
    public class BlockingActionQueue
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(BlockingActionQueue));

        private readonly object _sync = new object();
        private readonly Queue<BlockingActionCommand> _waiting = new Queue<BlockingActionCommand>();
        private BlockingActionCommand _running;

        public static BlockingActionQueue Instance { get; } = new BlockingActionQueue();

        public bool IsBusy
        {
            get { lock (_sync) return _running != null; }
        }

        /// <summary>
        /// Queues the action, or drops it when it is unique and one of its type is waiting or running.
        /// </summary>
        public void AddAction(BlockingActionCommand action)
        {
            BlockingActionCommand first;
            lock (_sync)
            {
                // Uniqueness goes by CommandType and is checked only on the incoming action. For
                // example, while a command of type X runs or waits, a unique X is dropped, but a
                // non-unique X is still queued.
                if (action.IsUnique && (_running?.CommandType == action.CommandType
                                        || _waiting.Any(a => a.CommandType == action.CommandType)))
                    return;
                _waiting.Enqueue(action);
                // While a command runs, the runner picks this one up later. _running is null only
                // when _waiting is empty, so the dequeue below returns the action just added.
                if (_running != null) return;
                _running = first = _waiting.Dequeue();
            }
            // The runner starts outside the lock, so _sync is never held while a command executes.
            // The first command runs synchronously on the calling thread until its first pending
            // await.
            RunAsync(first);
        }

        private async void RunAsync(BlockingActionCommand action)
        {
            while (action != null)
            {
                try
                {
                    await action.ExecuteAsync();
                }
                catch (Exception e)
                {
                    // The failure is logged and swallowed, so a failing command does not stop the
                    // commands queued behind it.
                    Log.Error($"Blocking action {action.CommandType} failed", e);
                }
                lock (_sync)
                {
                    // Picking the next command and updating _running happen in one locked step, so
                    // AddAction never sees an idle queue while commands are still waiting.
                    _running = action = _waiting.Count > 0 ? _waiting.Dequeue() : null;
                }
            }
        }
    }
}
