/*
 * Worker whose whole job is to show the free-spins end popup and complete when that popup task
 * completes, passing the token through.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Controllers;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot283.Workers
{
    public class Slot283FreeSpinsEndWorker : IWorker
    {
        private readonly IFreeSpinsEndController _fsController;

        public Slot283FreeSpinsEndWorker(IFreeSpinsEndController fsController)
        {
            _fsController = fsController;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            return _fsController.ShowPopupAsync(token);
        }
    }
}
