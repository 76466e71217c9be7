// Stand-in for the engine's Monosyne.Events.UpEvent: the touch lifted off a node.
using Monosyne.Input;

namespace Monosyne.Events
{
    public class UpEvent : AbstractTouchEvent
    {
        public UpEvent(Touch touch) : base(touch)
        {
        }
    }
}
