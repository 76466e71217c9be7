/*
 * Confirmation strategy that expects acknowledgements strictly in queue order. Confirm peeks at
 * the head of the queue, and if its id matches, completes and dequeues only that task. Otherwise
 * it logs an error, reports WrongOrder to the observer if one is set, and hands off to an internal
 * MultipleDeliveryStrategy, which completes everything up to the given id.
 */
using System.Collections.Generic;
using Nucleus.Logging;

namespace Nucleus.Delivery
{
    public class IndividualDeliveryStrategy<TPayload> : IDeliveryStrategy<TPayload>
    {
        private static readonly Logger Log = LogManager.GetLogger("IndividualDeliveryStrategy");

        private readonly IDeliveryObserver _observer;
        private readonly LogContext _logContext;

        private readonly MultipleDeliveryStrategy<TPayload> _incorrectOrderFallbackStrategy;

        public IndividualDeliveryStrategy(IDeliveryObserver observer, LogContext logContext)
        {
            _observer = observer;
            _incorrectOrderFallbackStrategy = new MultipleDeliveryStrategy<TPayload>(_observer, logContext);
            _logContext = logContext;
        }

        public void Confirm(string taskId, Queue<DeliveryTask<TPayload>> deliveryQueue)
        {
            // Peek throws on an empty queue, so this relies on the caller checking Count first, as
            // DefaultDeliveryManager does.
            DeliveryTask<TPayload> task = deliveryQueue.Peek();

            if (taskId == task.Id)
            {
                // When Complete returns false because the task was already completed or canceled,
                // the task is not dequeued and stays at the head.
                if (task.Complete())
                {
                    deliveryQueue.Dequeue();
                    Log.Debug(_logContext, $"Completed delivery task {task}");
                }
                else
                {
                    Log.Warn(_logContext, $"Cannot compete delivery task {task}");
                }

                return;
            }

            string message = $"Task with {taskId} delivered earlier than {task.Id}";
            Log.Error(_logContext, message);
            _observer?.DeliveryError(DeliveryErrorReason.WrongOrder, message);
            // Example: queue [a,b,c] confirmed with b reports WrongOrder, and the fallback then
            // completes a and b and leaves c queued.
            _incorrectOrderFallbackStrategy.Confirm(taskId, deliveryQueue);
        }

        public bool IsGuaranteed => true;

        public string GetPresentationName()
        {
            return "client-individual";
        }
    }
}
