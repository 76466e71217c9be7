/*
 * Worker step that runs the re-spins controller's begin stage. It is one of several thin workers
 * that each map onto a single controller method, with all real behaviour inside the controller.
 */
using TelmeRia.Slot.Slot.Slot280.ReSpins.Controller;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot280.StateMachine.Workers.ReSpins
{
	internal class Slot280BeginReSpinsWorker : IWorker
    {
        private readonly ISlot280ReSpinsController _reSpinsController;

        public Slot280BeginReSpinsWorker(ISlot280ReSpinsController reSpinsController)
        {
            _reSpinsController = reSpinsController;
        }
        
        /// <summary>
        /// Returns the controller's task without awaiting it, so a fault or cancellation of that
        /// task reaches whoever awaits this worker.
        /// </summary>
        public Task DoWorkAsync(CancellationToken token)
        {
            return _reSpinsController.BeginAsync(token);
        }
    }
}
