/*
 * Three states of a delivery task: new, canceled or completed.
 */
namespace Nucleus.Delivery
{
    internal enum DeliveryTaskStatus{New, Canceled, Completed}
}
