/*
 * Awaitable callback that receives a read-only list of falling tetris items.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot218.EggTetris {
    public delegate Task FallingItemsDelegate(IReadOnlyList<TetrisFallingItemData> items);
}
