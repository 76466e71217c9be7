/*
 * Worker step that restores the multiplier display on recovery, synchronously and with no
 * animation, and returns an already completed task. The cancellation token is not used.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot288.FreeSpinsLogic
{
    public class Slot288FreeSpinsRecoveryWorker : IWorker
    {
        private readonly Slot288FreeSpinsMultiplierController _multiplierController;

        public Slot288FreeSpinsRecoveryWorker(Slot288FreeSpinsMultiplierController multiplierController)
        {
            _multiplierController = multiplierController;
        }
        
        public Task DoWorkAsync(CancellationToken token)
        {
            _multiplierController.Recover();
            return Task.CompletedTask;
        }
    }
}
