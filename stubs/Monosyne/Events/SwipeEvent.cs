// Stand-in for the engine's Monosyne.Events.SwipeEvent: a quick stroke across a node, and its direction.
using Monosyne.Input;

namespace Monosyne.Events
{
    public class SwipeEvent : AbstractTouchEvent
    {
        public SwipeEvent(Touch touch, SwipeDirection direction) : base(touch)
        {
            Direction = direction;
        }

        public SwipeDirection Direction { get; }
    }
}
