/*
 * Empty internal event class whose type alone is the signal.
 */
namespace TelmeRia.Slot.Slot.Slot199
{
    internal class ChangeBackgroundColorEvent
    {
    }
}
