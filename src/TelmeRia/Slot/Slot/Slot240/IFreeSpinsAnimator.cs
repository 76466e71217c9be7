/*
 * Turns the free spins scene on or off or recovers it, sets or awaitably updates the count with a
 * row, sets symbol states from a boolean list, and plays win lines.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot240 {
    public interface IFreeSpinsAnimator {
        void TurnOnFreeSpins();
        void TurnOffFreeSpins();
        void RecoverFreeSpinsScene();
        void SetFreeSpinsCount(Int32 count);
        Task UpdateFreeSpinsCountAsync(Int32 count, Int32 row);
        void EnableAllSymbols();
        Task SetSymbolStatesAsync(IList<Boolean> isActive);
        Task PlayWinLinesAsync(List<Line> winLines);
    }
}
