/*
 * Reports loading progress as a float through the ProgressChanged event.
 */
using System;

namespace TelmeRia.Shared.SlotGame.Loading
{
    public interface ISlotLoading
    {
        event Action<float> ProgressChanged;
    }
}
