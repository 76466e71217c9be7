// Stand-in for the engine's Monosyne.Events.TouchEvent: a press on a node (the touch going down).
using Monosyne.Input;

namespace Monosyne.Events
{
    public class TouchEvent : AbstractTouchEvent
    {
        public TouchEvent(Touch touch) : base(touch)
        {
        }
    }
}
