/*
 * Two reasons a delivery error can carry to IDeliveryObserver.DeliveryError.
 */
namespace Nucleus.Delivery
{
    public enum DeliveryErrorReason
    {
        WrongOrder,
        RejectFailed
    }
}
