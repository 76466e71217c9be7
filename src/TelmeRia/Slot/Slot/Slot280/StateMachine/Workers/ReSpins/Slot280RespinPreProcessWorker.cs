/*
 * Worker step that runs the re-spins controller's pre-process stage. It is one thin adapter that
 * lets the controller method run as a worker.
 */
using TelmeRia.Slot.Slot.Slot280.ReSpins.Controller;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot280.StateMachine.Workers.ReSpins
{
	internal class Slot280RespinPreProcessWorker : IWorker
    {
        private readonly ISlot280ReSpinsController _reSpinsController;

        public Slot280RespinPreProcessWorker(ISlot280ReSpinsController reSpinsController)
        {
            _reSpinsController = reSpinsController;
        }
        
        /// <summary>
        /// Passes the cancellation token through unchanged and returns the controller's task as is,
        /// without awaiting it.
        /// </summary>
        public Task DoWorkAsync(CancellationToken token)
        {
            return _reSpinsController.PreProcessAsync(token);
        }
    }
}
