/*
 * Delivery strategy where one confirmation acknowledges every queued task up to and including the
 * confirmed one. Confirm dequeues and completes tasks from the front until it reaches the given id
 * or the queue empties. IsGuaranteed reports false.
 */
using System.Collections.Generic;
using Nucleus.Logging;

namespace Nucleus.Delivery
{
    public class AutoDeliveryStrategy<TPayload> : IDeliveryStrategy<TPayload>
    {
        private readonly IDeliveryObserver _observer;

        public AutoDeliveryStrategy(IDeliveryObserver observer)
        {
            _observer = observer;
        }

        public void Confirm(string taskId, Queue<DeliveryTask<TPayload>> deliveryQueue)
        {
            DeliveryTask<TPayload> deliveryTask;
            // If the id is absent, every queued task is completed and the queue ends empty; e.g.
            // queue [a,b,c] with id b completes a and b and leaves c.
            do
            {
                if (deliveryQueue.Count == 0)
                {
                    break;
                }
                deliveryTask = deliveryQueue.Dequeue();
                deliveryTask.Complete();
            } while (deliveryTask.Id != taskId);
        }

        public bool IsGuaranteed => false;

        public string GetPresentationName()
        {
            return "client-auto";
        }
    }
}
