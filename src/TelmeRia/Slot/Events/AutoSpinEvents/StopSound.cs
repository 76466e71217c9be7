/*
 * Holds no data or behavior; the type alone is its content.
 */
namespace TelmeRia.Slot.Events.AutoSpinEvents
{
    public class StopSound
    {
    }
}
