/*
 * Config exposing two read-only integer lists, for free spins and respins.
 */
using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot248
{
    public interface ITrainCarriages
    {
        IReadOnlyList<int> FreeSpins { get; }
        IReadOnlyList<int> ReSpins { get; }
    }
}
