/*
 * Keeps an ordered queue of pending delivery tasks and delegates confirmation to a pluggable
 * strategy. CreateTask wraps a message in a DeliveryTask and appends it, ConfirmDelivery passes
 * the id and the queue to the strategy, which removes and completes tasks, CancelAll cancels and
 * drops everything, and GetUndelivered returns a snapshot of what remains. Every access to the
 * queue, including the strategy's Confirm call, runs under _syncRoot, so strategies can change the
 * queue without locking it themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Nucleus.Logging;

namespace Nucleus.Delivery
{
    public class DefaultDeliveryManager<TPayload> : IDeliveryManager<TPayload>
    {
        private static readonly Logger Log = LogManager.GetLogger("DefaultDeliveryManager");

        /// <summary>
        /// 2048 only pre-sizes the queue; Enqueue grows past it, so it is not a limit on pending
        /// tasks.
        /// </summary>
        private readonly Queue<DeliveryTask<TPayload>> _deliveryQueue = new Queue<DeliveryTask<TPayload>>(2048);
        private readonly object _syncRoot = new object();
        private readonly LogContext _logContext;

        public DefaultDeliveryManager(IDeliveryStrategy<TPayload> deliveryStrategy, LogContext logContext)
        {
            // A null strategy is rejected here, so later members use DeliveryStrategy without null
            // checks.
            DeliveryStrategy = deliveryStrategy ?? throw new ArgumentException("Delivery strategy can't be null");
            _logContext = logContext;
        }

        public IDeliveryStrategy<TPayload> DeliveryStrategy { get; }

        public DeliveryTask<TPayload> LastTask
        {
            get
            {
                lock (_syncRoot)
                {
                    // Last() walks the whole queue, so this is linear in the number of pending
                    // tasks; it yields the newest task still pending.
                    return _deliveryQueue.Count == 0 ? null : _deliveryQueue.Last();
                }
            }
        }

        public DeliveryTask<TPayload> CreateTask(Message<TPayload> message, CancellationToken cancellationToken)
        {
            var task = new DeliveryTask<TPayload>(message, cancellationToken);

            lock (_syncRoot)
            {
                _deliveryQueue.Enqueue(task);
            }

            return task;
        }

        public void ConfirmDelivery(string taskId)
        {
            if (taskId == null)
            {
                Log.Debug(_logContext, "Cannot confirm taskId, value is null");
                return;
            }

            lock (_syncRoot)
            {
                // Checked before delegating because strategies such as IndividualDeliveryStrategy
                // call Peek, which throws InvalidOperationException on an empty queue.
                if (_deliveryQueue.Count == 0)
                {
                    Log.Debug(_logContext, $"Cannot confirm taskId {taskId}, delivery queue is empty for strategy {DeliveryStrategy.GetPresentationName()}");
                    return;
                }
                DeliveryStrategy.Confirm(taskId, _deliveryQueue);
            }

            Log.Debug(_logContext, $"Delivery task (id={taskId}) confirmed by {DeliveryStrategy.GetPresentationName()} strategy");
        }

        public void CancelAll()
        {
            lock (_syncRoot)
            {
                foreach (DeliveryTask<TPayload> task in _deliveryQueue)
                {
                    task.Cancel();
                }
                // Clearing inside the same lock means no canceled task is ever visible to
                // GetUndelivered or a later Confirm.
                _deliveryQueue.Clear();
            }
        }

        public List<DeliveryTask<TPayload>> GetUndelivered()
        {
            lock (_syncRoot)
            {
                // ToList copies under the lock, so callers can iterate the result while other
                // threads enqueue or confirm.
                return _deliveryQueue.ToList();
            }
        }
    }
}
