// Stand-in for the engine's Monosyne.Events.UpEvent: the touch lifted off a node.
namespace Monosyne.Events
{
    public class UpEvent : AbstractTouchEvent
    {
    }
}
