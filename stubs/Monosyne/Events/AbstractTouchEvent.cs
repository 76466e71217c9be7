// Stand-in for the engine's Monosyne.Events.AbstractTouchEvent: a touch event handed to the nodes under the touch;
// a handler that accepts it stops it reaching the nodes beneath, one that ignores it lets it go on.
using Monosyne.Input;

namespace Monosyne.Events
{
    public abstract class AbstractTouchEvent : AbstractPointerEvent
    {
        protected AbstractTouchEvent(Touch touch) : base(touch)
        {
        }

        public bool IsAccepted { get; private set; }

        public void Accept()
        {
            IsAccepted = true;
        }

        public void Ignore()
        {
            IsAccepted = false;
        }
    }
}
