/*
 * Drives the train: it sets prizes and wins from int lists, rolls out, runs an awaitable
 * cancellable roll start, and resets.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot248.Train {
    public interface ITrainController {
        void SetPrizes(IReadOnlyList<int> prizes);
        void SetWins(IReadOnlyList<int> wins);
        void RollOut();
        Task RollStartAsync(CancellationToken token);
        void Reset();
    }
}
