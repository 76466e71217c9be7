/*
 * Runs a bonus minigame by creating a processor for the given start parameters and driving it
 * through start, one processing step and end, in that order. An OperationCanceledException from
 * any of these steps is swallowed, and the method returns null in every case.
 */
using System;
using System.Threading.Tasks;
using TelmeRia.Slot.Components.InGameBonus;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Slot.Slot236.Bonus
{
    public class Slot236BonusController : InGameBonusControllerBase<object>
    {
        private readonly IInGameProcessorFactory<object, object> _factory;

        public Slot236BonusController(IInGameProcessorFactory<object, object> factory)
        {
            _factory = factory;
        }

        public override async Task<object> ProcessBonusAsync(MinigameStartParams startParams)
        {
            var processor = _factory.Create(startParams);
            try
            {
                await processor.StartAsync();
                await processor.ProcessNextAsync(null);
                await processor.EndAsync();
            }
            catch (OperationCanceledException)
            {
            }
            return null;
        }
    }
}
