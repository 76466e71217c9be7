// Stand-in for the engine's Monosyne.Events.LongTouchEvent: a press held in one place.
using Monosyne.Input;

namespace Monosyne.Events
{
    public class LongTouchEvent : AbstractTouchEvent
    {
        public LongTouchEvent(Touch touch) : base(touch)
        {
        }
    }
}
