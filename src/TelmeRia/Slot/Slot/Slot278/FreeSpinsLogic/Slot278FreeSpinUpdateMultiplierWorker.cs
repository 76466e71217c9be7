/*
 * Wraps a wild multiplier controller as a worker, so a worker sequence can refresh the per-reel
 * multiplier display; the returned task completes when the controller's update completes.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.WildMultiplier;

namespace TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic
{
    public class Slot278FreeSpinUpdateMultiplierWorker : IWorker
    {
        private readonly ISlot278FreeSpinsWildMultiplierController _multiplierController;

        public Slot278FreeSpinUpdateMultiplierWorker(ISlot278FreeSpinsWildMultiplierController multiplierController)
        {
            _multiplierController = multiplierController;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            return _multiplierController.UpdateMultiplierAsync(token);
        }
    }
}
