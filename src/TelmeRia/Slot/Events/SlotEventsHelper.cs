using System;
using Slots.Common;
using static TelmeRia.Shared.Slot.Events.SlotEvents;

namespace TelmeRia.Slot.Events
{
    /// <summary>
    /// Brackets a popup with the slot's popup events: the opened event goes out at once, the closed
    /// event when the returned scope is disposed.
    /// </summary>
    public static class SlotEventsHelper
    {
        public static IDisposable OpenPopup(IEventAggregator eventAggregator)
        {
            eventAggregator.SendMessage<PopupIsOpened>();
            return new PopupScope(eventAggregator);
        }

        private class PopupScope : IDisposable
        {
            private IEventAggregator _eventAggregator;

            public PopupScope(IEventAggregator eventAggregator)
            {
                _eventAggregator = eventAggregator;
            }

            public void Dispose()
            {
                // Closed is sent once, however often the scope is disposed.
                _eventAggregator?.SendMessage<PopupIsClosed>();
                _eventAggregator = null;
            }
        }
    }
}
