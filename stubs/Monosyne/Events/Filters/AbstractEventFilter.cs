// Stand-in for the engine's Monosyne.Events.Filters.AbstractEventFilter: sees each event before its listener does;
// returning true swallows the event.
namespace Monosyne.Events.Filters
{
    public abstract class AbstractEventFilter
    {
        public virtual bool FilterEvent(IEventListener listener, Event e)
        {
            return false;
        }
    }
}
