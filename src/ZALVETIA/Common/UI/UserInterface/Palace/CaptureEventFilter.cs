/*
 * Holds a handler for events of type T, passed in once at construction and kept in a read-only
 * field.
 */
using System;
using Monosyne.Events;
using Monosyne.Events.Filters;

namespace ZALVETIA.Common.UI.UserInterface.Palace
{
    public class CaptureEventFilter<T> : AbstractEventFilter where T : Event
    {
        private readonly Action<T> _actionHandler;

        public CaptureEventFilter(Action<T> actionHandler)
        {
            _actionHandler = actionHandler;
        }
    }
}
