// Stand-in for the engine's Monosyne.Events.Event: an event sent to a state machine.
namespace Monosyne.Events
{
    public class Event
    {
    }
}
