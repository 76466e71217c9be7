/*
 * No-op observer whose two callbacks ignore their arguments, for callers that need no delivery
 * error or termination handling.
 */
using System;

namespace Nucleus.Delivery
{
    public class NullDeliveryObserver : IDeliveryObserver
    {
        public void DeliveryError(DeliveryErrorReason reason, string message = null, Exception e = null)
        { }

        public void Terminated(string message = null, Exception e = null)
        { }
    }
}
