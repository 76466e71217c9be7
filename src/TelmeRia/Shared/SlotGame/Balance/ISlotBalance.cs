/*
 * Exposes a balance Updated event carrying a long value.
 */
using System;

namespace TelmeRia.Shared.SlotGame.Balance
{
    public interface ISlotBalance
    {
        event Action<long> Updated;
    }
}
