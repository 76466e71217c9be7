/*
 * Event type with no data; Slot238FreeSpinLineAction sends it.
 */
namespace TelmeRia.Slot.Slot.Slot238
{
    public class Slot238ShowStickyIconsEvent
    {
    }
}
