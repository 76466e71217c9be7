// Stand-in for the engine's Monosyne.Events.TapEvent: a short press and release in one place.
namespace Monosyne.Events
{
    public class TapEvent : AbstractTouchEvent
    {
    }
}
