// Stand-in for the engine's Monosyne.Events.CancelTouchEvent: the touch taken from the nodes that had it, so that no tap or release follows.
using Monosyne.Input;

namespace Monosyne.Events
{
    public class CancelTouchEvent : AbstractTouchEvent
    {
        public CancelTouchEvent(Touch touch) : base(touch)
        {
        }
    }
}
