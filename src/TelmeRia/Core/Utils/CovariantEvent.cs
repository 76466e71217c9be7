/*
 * Wraps an Action<T, T> event so that handlers whose runtime delegate type is a variant of
 * Action<T, T> can be subscribed and removed alongside exact ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace TelmeRia.Core.Utils
{
    public class CovariantEvent<T>
    {
        private readonly IDictionary<Action<T, T>, Action<T, T>> _baseEvents = new Dictionary<Action<T, T>, Action<T, T>>();

        private event Action<T, T> _event;

        public event Action<T, T> Event
        {
            add
            {
                // Delegates of different runtime types cannot be combined, so a variant handler is
                // wrapped in a new Action<T, T> and the pair is recorded; subscribing the same
                // variant handler twice throws from Dictionary.Add.
                if (value.GetType() != typeof(Action<T, T>))
                {
                    var converter = new Action<T, T>(value.Invoke);
                    _event += converter;
                    _baseEvents.Add(value, converter);
                }
                else
                {                    
                    _event += value;
                }      
            }
            remove
            {
                if (value.GetType() != typeof(Action<T, T>))
                {
                    // Removal finds the wrapper through the recorded pair; an unknown variant
                    // handler is ignored.
                    if (_baseEvents.TryGetValue(value, out var converter))
                    {
                        _event -= converter;
                        _baseEvents.Remove(value);
                    }
                }
                else
                {
                    _event -= value;
                }
            }
        }
        
        public void Invoke(T arg1, T arg2)
        {
            _event?.Invoke(arg1, arg2);
        }
    }
}
