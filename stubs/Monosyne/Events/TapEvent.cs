// Stand-in for the engine's Monosyne.Events.TapEvent: a short press and release in one place.
using Monosyne.Input;

namespace Monosyne.Events
{
    public class TapEvent : AbstractTouchEvent
    {
        public TapEvent(Touch touch) : base(touch)
        {
        }
    }
}
