/*
 * Declares no members, so its instances carry no values at all.
 */
namespace TelmeRia.Slot.Events.PaytableEvents
{
    public class PaytableIsOpened
    {
    }
}
