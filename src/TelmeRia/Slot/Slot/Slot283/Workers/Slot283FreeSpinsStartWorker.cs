/*
 * Worker that shows the free-spins start popup through the injected controller and returns the
 * controller's task unchanged, so the caller waits on it.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Controllers;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot283.Workers
{
    public class Slot283FreeSpinsStartWorker : IWorker
    {
        private readonly IFreeSpinStartController _fsStartController;

        public Slot283FreeSpinsStartWorker(IFreeSpinStartController fsStartController)
        {
            _fsStartController = fsStartController;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            return _fsStartController.ShowPopupAsync(token);
        }
    }
}
