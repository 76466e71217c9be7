/*
 * Records object and handler pairs so every subscription can be undone later. Unsubscribe passes
 * each pair to the callback in insertion order and keeps the list, so a second call repeats every
 * removal.
 */
using System;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot272.Battle.StickyIcons.EngineInteractor
{
    class Slot272SubscriptionHolder<T, R>
    {
        public void Add(T obj, Action<R> action) => _subscriptions.Add(new Slot272SubscriptionInfo<T, R>(obj, action));

        public void Unsubscribe(Action<T, Action<R>> action) => _subscriptions.ForEach(x => action(x.Object, x.Action));

        private readonly List<Slot272SubscriptionInfo<T, R>> _subscriptions = new List<Slot272SubscriptionInfo<T, R>>();
    }
}
