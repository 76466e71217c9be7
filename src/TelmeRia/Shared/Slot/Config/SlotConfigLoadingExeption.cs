using System;

namespace TelmeRia.Shared.Slot.Config
{
    /// <summary>
    /// Thrown when a machine's config cannot be loaded.
    /// </summary>
    public class SlotConfigLoadingExeption : Exception
    {
        public SlotConfigLoadingExeption(string message) : base(message)
        {
        }
    }
}
