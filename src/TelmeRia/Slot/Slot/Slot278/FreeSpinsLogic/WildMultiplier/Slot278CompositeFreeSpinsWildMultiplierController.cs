/*
 * Fans each multiplier call out to a fixed array of inner controllers, so the multipliers of
 * several reels can be driven through one controller instance.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.WildMultiplier
{
    public class Slot278CompositeFreeSpinsWildMultiplierController : ISlot278FreeSpinsWildMultiplierController
    {
        private readonly ISlot278FreeSpinsWildMultiplierController[] _innerControllers;

        public Slot278CompositeFreeSpinsWildMultiplierController(params ISlot278FreeSpinsWildMultiplierController[] innerControllers)
        {
            _innerControllers = innerControllers;
        }

        public Task ShowMultiplierAsync(CancellationToken token)
        {
            // Every inner show call is started before any waiting, and the task completes when all
            // of them do; with an empty array the task is already complete.
            return Task.WhenAll(_innerControllers.Select(i => i.ShowMultiplierAsync(token)));
        }

        public Task UpdateMultiplierAsync(CancellationToken token)
        {
            return Task.WhenAll(_innerControllers.Select(i => i.UpdateMultiplierAsync(token)));
        }

        public void HideMultiplier()
        {
            // Hide is synchronous and visits the inner controllers in array order.
            _innerControllers.ForEach(i => i.HideMultiplier());
        }
    }
}
