/*
 * Pairs one subscribed object with the exact handler added to it, so that handler can be removed
 * later.
 */
using System;

namespace TelmeRia.Slot.Slot.Slot272.Battle.StickyIcons.EngineInteractor
{
    class Slot272SubscriptionInfo<T, R>
    {
        public T Object { get; }
        public Action<R> Action { get; }

        public Slot272SubscriptionInfo(T obj, Action<R> action)
        {
            Object = obj;
            Action = action;
        }
    }
}
