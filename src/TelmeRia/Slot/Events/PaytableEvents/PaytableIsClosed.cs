/*
 * A memberless type with nothing to read from its instances.
 */
namespace TelmeRia.Slot.Events.PaytableEvents
{
    public class PaytableIsClosed
    {
    }
}
