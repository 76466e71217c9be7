// Stand-in for the engine's Monosyne.Events.AbstractPointerEvent: an event that comes from a contact with the
// screen, and that contact.
using Monosyne.Input;

namespace Monosyne.Events
{
    public abstract class AbstractPointerEvent : Event
    {
        protected AbstractPointerEvent(Touch touch)
        {
            Touch = touch;
        }

        public Touch Touch { get; }
    }
}
