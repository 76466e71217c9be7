/*
 * Holds one disposable jackpot item, with Initialize and Update calls.
 */
using System;

namespace TelmeRia.Shared.Slot.Components.Jackpot
{
    public interface IJackpotItemDataProvider : IDisposable
    {
        IJackpotItem JackpotItem { get; }

        void Initialize();

        void Update();
    }
}
