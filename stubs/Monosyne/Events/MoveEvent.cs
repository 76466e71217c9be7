// Stand-in for the engine's Monosyne.Events.MoveEvent: the touch moving over a node; Touch is where it is now,
// MoveTouch where the move began.
using Monosyne.Input;

namespace Monosyne.Events
{
    public class MoveEvent : AbstractTouchEvent
    {
        public MoveEvent(Touch touch, Touch moveTouch) : base(touch)
        {
            MoveTouch = moveTouch;
        }

        public Touch MoveTouch { get; }
    }
}
