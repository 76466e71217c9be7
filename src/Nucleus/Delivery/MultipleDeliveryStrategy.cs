/*
 * Confirmation strategy where one acknowledgement covers every task queued before it. Confirm
 * dequeues tasks from the front into a local list until it finds the id, then completes each
 * collected task in queue order. If the id is never found, the dequeued tasks are put back and a
 * warning is logged.
 */
using System.Collections.Generic;
using Nucleus.Logging;

namespace Nucleus.Delivery
{
    public class MultipleDeliveryStrategy<TPayload> : IDeliveryStrategy<TPayload>
    {
        private static readonly Logger Log = LogManager.GetLogger("MultipleDeliveryStrategy");

        private readonly IDeliveryObserver _observer;

        private readonly LogContext _logContext;

        public MultipleDeliveryStrategy(IDeliveryObserver observer, LogContext logContext)
        {
            _observer = observer;
            _logContext = logContext;
        }

        public void Confirm(string taskId, Queue<DeliveryTask<TPayload>> deliveryQueue)
        {
            var tasks = new List<DeliveryTask<TPayload>>();
            DeliveryTask<TPayload> confirmedTask = null;

            // Example: for queue [a,b,c] and id b, the loop dequeues a and then b and stops,
            // leaving c queued; a and b are then completed.
            while (confirmedTask == null)
            {
                if (deliveryQueue.Count == 0)
                {
                    break;
                }

                DeliveryTask<TPayload> task = deliveryQueue.Dequeue();

                if (task == null)
                {
                    break;
                }

                tasks.Add(task);

                if (task.Id == taskId)
                {
                    confirmedTask = task;
                }
            }

            if (confirmedTask != null)
            {
                foreach (DeliveryTask<TPayload> task in tasks)
                {
                    // Complete returns false for a task that is already canceled, which is only
                    // logged; that task is still removed from the queue.
                    if (task.Complete())
                    {
                        Log.Info(_logContext, $"Completed delivery task {task}");
                    }
                    else
                    {
                        Log.Warn(_logContext, $"Can't complete delivery task {task}");
                    }
                }

                return;
            }

            // When the loop drained the queue without a match, this puts the tasks back in their
            // original order.
            tasks.ForEach(deliveryQueue.Enqueue);
            Log.Warn(_logContext, "Delivery task with id " + taskId + " not present in delivery queue");
        }

        public bool IsGuaranteed => true;

        public string GetPresentationName()
        {
            return "client-multiple";
        }
    }
}
