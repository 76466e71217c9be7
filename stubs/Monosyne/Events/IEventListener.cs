// Stand-in for the engine's Monosyne.Events.IEventListener: what events are delivered to (a node); the event
// filters are told which listener an event is on its way to.
namespace Monosyne.Events
{
    public interface IEventListener
    {
    }
}
