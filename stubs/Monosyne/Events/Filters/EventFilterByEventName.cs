// Stand-in for the engine's Monosyne.Events.Filters.EventFilterByEventName: calls its handler when the named event
// (a ParamEvent<string>, as a scene's animation raises) passes; the event goes on to its listener.
using System;

namespace Monosyne.Events.Filters
{
    public class EventFilterByEventName : AbstractEventFilter
    {
        private readonly string _eventName;
        private readonly Action _handler;

        public EventFilterByEventName(string eventName, Action handler)
        {
            _eventName = eventName;
            _handler = handler;
        }

        public override bool FilterEvent(IEventListener listener, Event e)
        {
            if (e is ParamEvent<string> named && named.Param == _eventName)
            {
                _handler?.Invoke();
            }

            return false;
        }
    }
}
