// Stand-in for the engine's Monosyne.Events.TouchEvent: a press on a node (the touch going down).
namespace Monosyne.Events
{
    public class TouchEvent : AbstractTouchEvent
    {
    }
}
