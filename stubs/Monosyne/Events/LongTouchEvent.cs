// Stand-in for the engine's Monosyne.Events.LongTouchEvent: a press held in one place.
namespace Monosyne.Events
{
    public class LongTouchEvent : AbstractTouchEvent
    {
    }
}
