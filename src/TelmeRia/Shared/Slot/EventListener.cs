/*
 * Forwards an event from any source object to OnEvent, but only while a condition holds. Callers
 * first supply the subscribe and unsubscribe delegates, then call StartListenWhile, which attaches
 * RaiseEvent to the source. If the subscribe delegate is not set first, nothing is attached. The
 * first event that arrives after the condition fails detaches the handler until listening is
 * started again.
 */
using System;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.Modules.Base;

namespace TelmeRia.Shared.Slot
{
    public class EventListener<TEventSource, TEvent> : IEventListener<TEvent>
    {
        private Action<TEventSource, Action<TEvent>> _subscribe;
        private Action<TEventSource, Action<TEvent>> _unsubscribe;

        private readonly TEventSource _eventSource;

        private ICondition _eventCondition;

        private bool _isListening;

        public event Action<TEvent> OnEvent;

        public EventListener(TEventSource eventSource)
        {
            _eventSource = eventSource;
        }

        protected void RaiseEvent(TEvent data)
        {
            if (CanInvoke())
            {
                OnEvent?.Invoke(data);
            }
            else
            {
                // Detaching is lazy: it happens on the first event seen after the condition fails,
                // not when the condition changes.
                _isListening = false;

                Unsubscribe();
            }
        }

        protected virtual bool CanInvoke()
        {
            // _isListening is checked first, so the condition is not read before StartListenWhile
            // has set it.
            return _isListening && _eventCondition.IsSatisfied();
        }

        public void StartListenWhile(ICondition condition)
        {
            _isListening = true;
            _eventCondition = condition;

            Subscribe();
        }

        /// <summary>
        /// Each call builds a new delegate from RaiseEvent, so unsubscribing depends on the source
        /// comparing delegates by target and method, as C# events do.
        /// </summary>
        private void Subscribe() => _subscribe?.Invoke(_eventSource, RaiseEvent);

        private void Unsubscribe() => _unsubscribe?.Invoke(_eventSource, RaiseEvent);

        public void Subscribe(Action<TEventSource, Action<TEvent>> subscribe)
        {
            _subscribe = subscribe;
        }

        public void Unsubscribe(Action<TEventSource, Action<TEvent>> unsubscribe)
        {
            _unsubscribe = unsubscribe;
        }
    }
}
