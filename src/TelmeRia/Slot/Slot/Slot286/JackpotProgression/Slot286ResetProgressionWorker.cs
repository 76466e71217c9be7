/*
 * Worker step that puts every progression letter back into its default state, doing its work
 * synchronously and returning an already completed task.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot286.JackpotProgression
{
    public class Slot286ResetProgressionWorker : IWorker
    {
       private readonly Slot286JackpotProgressionController _jackpotProgressionController;

       public Slot286ResetProgressionWorker(Slot286JackpotProgressionController jackpotProgressionController)
       {
           _jackpotProgressionController = jackpotProgressionController;
       }
        
        public Task DoWorkAsync(CancellationToken token)
        {
            _jackpotProgressionController.ResetProgression();
            return Task.CompletedTask;
        }
    }
}
