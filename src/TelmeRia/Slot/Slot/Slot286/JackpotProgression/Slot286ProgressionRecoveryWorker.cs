/*
 * Worker step that restores the progression letters' colors from the current response's dynamic
 * icons, doing its work synchronously and returning an already completed task.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot286.JackpotProgression
{
    public class Slot286ProgressionRecoveryWorker : IWorker
    {
        private readonly Slot286JackpotProgressionController _jackpotProgressionController;
        
        public Slot286ProgressionRecoveryWorker(Slot286JackpotProgressionController jackpotProgressionController)
        {
            _jackpotProgressionController = jackpotProgressionController;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            _jackpotProgressionController.RecoverProgression();
            return Task.CompletedTask;
        }
    }
}
