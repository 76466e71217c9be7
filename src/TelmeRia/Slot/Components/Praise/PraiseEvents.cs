/*
 * Holds the awaitable event that asks for the praise animation.
 */
using TelmeRia.Shared.Slot.Common.Events;

namespace TelmeRia.Slot.Components.Praise
{
    public class PraiseEvents
    {
        public class ShowPraiseEvent : AwaitEvent
        {
        }
    }
}
