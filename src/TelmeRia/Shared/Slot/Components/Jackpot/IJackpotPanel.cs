/*
 * Defines a disposable panel of jackpot listeners. It can be enabled or disabled, indexed by an
 * int id, searched with a predicate and extended with AddItem.
 */
using System;
using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.Components.Jackpot
{
    public interface IJackpotPanel<T> : IDisposable where T : IJackpotItemListener
	{
		bool IsEnabled { get; set; }

        IReadOnlyList<T> Items { get; }

        T this[int id] { get; }

        T GetItem(Func<T, bool> func);

        void AddItem(T item);
	}
}
