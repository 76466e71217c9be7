/*
 * Worker step that runs the re-spins controller's retrigger stage, forwarding one call and adding
 * no behaviour.
 */
using TelmeRia.Slot.Slot.Slot280.ReSpins.Controller;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot280.StateMachine.Workers.ReSpins
{
	internal class Slot280RespinsRetriggerWorker : IWorker
    {
        private readonly ISlot280ReSpinsController _reSpinsController;

        public Slot280RespinsRetriggerWorker(ISlot280ReSpinsController reSpinsController)
        {
            _reSpinsController = reSpinsController;
        }
        
        /// <summary>
        /// Returns RetriggerAsync's task without awaiting it, so cancellation through the token is
        /// handled by the controller.
        /// </summary>
        public Task DoWorkAsync(CancellationToken token)
        {
            return _reSpinsController.RetriggerAsync(token);
        }
    }
}
