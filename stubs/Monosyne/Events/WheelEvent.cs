// Stand-in for the engine's Monosyne.Events.WheelEvent: a turn of the mouse wheel over a node, handed on like a
// touch; a handler that accepts it stops it reaching the nodes beneath.
using Monosyne.Input;

namespace Monosyne.Events
{
    public class WheelEvent : AbstractTouchEvent
    {
        public WheelEvent(Touch touch) : base(touch)
        {
        }
    }
}
