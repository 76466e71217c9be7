/*
 * Empty await event whose type alone marks the bonus wheel start.
 */
using TelmeRia.Shared.Slot.Common.Events;

namespace TelmeRia.Slot.Slot.Slot199
{
    public class BonusWheelStartAwaitEvent : AwaitEvent
    {
    }
}
