/*
 * Worker step that ends the free spins round: when the workers pipeline runs it, it passes its
 * cancellation token to the shared free spins controller and returns that controller's task
 * unchanged.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot286.FreeSpins
{
    public class Slot286EndFreeSpinsWorker : IWorker
    {
        private readonly Slot286FreeSpinsController _freeSpinsController;
        
        public Slot286EndFreeSpinsWorker(Slot286FreeSpinsController freeSpinsController)
        {
            _freeSpinsController = freeSpinsController;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            return _freeSpinsController.EndFreeSpinsAsync(token);
        }
    }
}
