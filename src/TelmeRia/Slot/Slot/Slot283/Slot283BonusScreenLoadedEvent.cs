/*
 * Empty marker type that carries no data; only its type identifies the event.
 */
namespace TelmeRia.Slot.Slot.Slot283
{
    public class Slot283BonusScreenLoadedEvent
    {
    }
}
