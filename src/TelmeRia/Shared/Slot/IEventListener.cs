/*
 * Exposes one OnEvent event that passes a TEvent value.
 */
using System;

namespace TelmeRia.Shared.Slot
{
    public interface IEventListener<TEvent>
    {
        event Action<TEvent> OnEvent;
    }
}
