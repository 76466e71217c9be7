/*
 * Worker step that begins the free spins round: when the workers pipeline runs it, it passes its
 * cancellation token to the shared free spins controller and returns that controller's task
 * unchanged.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot286.FreeSpins
{
    public class Slot286BeginFreeSpinsWorker : IWorker
    {
        private readonly Slot286FreeSpinsController _freeSpinsController;
        
        public Slot286BeginFreeSpinsWorker(Slot286FreeSpinsController freeSpinsController)
        {
            _freeSpinsController = freeSpinsController;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            return _freeSpinsController.BeginFreeSpinsAsync(token);
        }
    }
}
