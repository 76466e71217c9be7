/*
 * Holds a disposable, read-only list of jackpot items, looked up by NamedJackpot or by long id,
 * with InitializeItems and Update calls.
 */
using System;
using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.Components.Jackpot
{
    public interface IJackpotDataProvider : IDisposable
    {
        IReadOnlyList<IJackpotItem> Items { get; }

        void InitializeItems();

        IJackpotItem GetJackpotItemByName(NamedJackpot jackpotName);

        IJackpotItem GetJackpotItemById(long jackpotId);

        void Update();
    }
}
