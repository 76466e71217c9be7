using System;
using Monosyne.Events;
using Monosyne.Events.Filters;

namespace Slots.Common
{
    /// <summary>
    /// Calls its handler when the named event (a ParamEvent&lt;string&gt;, as a scene's animation raises) reaches
    /// the node; the event goes on to the node as well.
    /// </summary>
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
