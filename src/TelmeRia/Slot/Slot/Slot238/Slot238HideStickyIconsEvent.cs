/*
 * Event type with no data; receiving it is the whole message.
 */
namespace TelmeRia.Slot.Slot.Slot238
{
    public class Slot238HideStickyIconsEvent
    {
    }
}
