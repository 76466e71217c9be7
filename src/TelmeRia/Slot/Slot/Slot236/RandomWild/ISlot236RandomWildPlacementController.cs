/*
 * Places wilds at the given icon indexes in an awaitable, cancellable call, and clears them.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Slot.Slot.Slot236.RandomWild {
    public interface ISlot236RandomWildPlacementController {
        Task PlaceAsync(IList<IconIndex> wildIndexes, CancellationToken token);
        void Clear();
    }
}
