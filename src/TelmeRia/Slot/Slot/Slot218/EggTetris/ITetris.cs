/*
 * Processes view reels asynchronously and reports collected lines and falling items through two
 * events whose handlers return tasks; it can also be reset.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot218.EggTetris {
    interface ITetris {
        event LinesCollectedDelegate OnLinesCollected;
        event FallingItemsDelegate OnFallingItems;
        void Reset();
        Task ProcessResponseAsync(IReadOnlyList<IReadOnlyList<int>> viewReels);
    }
}
