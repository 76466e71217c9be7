/*
 * Runs a chain of bonus rounds. Each round is a new processor from the factory, driven through
 * start, one process step and end. Another round is queued as long as the last result says a
 * further bonus is available. Wins are summed across rounds, while the free-spin mode and count
 * keep only the last round's values.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Slots.Common.Machines;
using TelmeRia.Slot.Components.InGameBonus;

namespace TelmeRia.Slot.Slot.Slot249.Bonus
{
    // Класс перезапускает бонус, пока он не вернет IsNextBonusAvailable == false
    public class Slot249InGameBonusController : InGameBonusControllerBase<Slot249BonusItemResult>
    {
        private readonly IInGameProcessorFactory<object, Slot249BonusItemResult> _factory;

        public Slot249InGameBonusController(IInGameProcessorFactory<object, Slot249BonusItemResult> factory)
        {
            _factory = factory;
        }

        public override async Task<Slot249BonusItemResult> ProcessBonusAsync(MinigameStartParams startParams)
        {
            long winAmount = 0;
            int freeSpinModeId = 0;
            int freeSpinsCount = 0;

            // The queue never holds more than one processor, because each pass dequeues one and
            // enqueues at most one successor.
            var processors = new Queue<IInGameBonusProcessor<object, Slot249BonusItemResult>>();
            processors.Enqueue(_factory.Create(startParams));

            while (processors.Count > 0)
            {
                var processor = processors.Dequeue();

                await processor.StartAsync();
                // The item is null; each processor is asked for exactly one step.
                var result = await processor.ProcessNextAsync(null);
                await processor.EndAsync();

                winAmount += result.WinAmount;
                // These are overwritten, not summed: rounds returning 8 and then 0 free spins end
                // with 0.
                freeSpinModeId = result.FreeSpinModeId;
                freeSpinsCount = result.FreeSpinsCount;

                if (result.IsNextBonusAvailable)
                {
                    processors.Enqueue(_factory.Create(startParams));
                }
            }

            // The combined result always reports no next bonus, because the chain has already been
            // run to its end.
            return new Slot249BonusItemResult(winAmount, freeSpinModeId, freeSpinsCount, false);
        }
    }
}
