/*
 * Callbacks for delivery errors and termination; message and exception default to null.
 */
using System;

namespace Nucleus.Delivery
{
    public interface IDeliveryObserver
    {
        void DeliveryError(DeliveryErrorReason reason, string message = null, Exception e = null);
        void Terminated(string message = null, Exception e = null);
    }
}
