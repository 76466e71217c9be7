/*
 * Worker step that runs the jackpot icon fly for the current spin response, passing its
 * cancellation token to the fly processor and returning that processor's task.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot286.JackpotProgression
{
    public class Slot286JackpotProgressionFlyWorker : IWorker
    {
        private readonly Slot286FlyJackpotProcessor _flyJackpotProcessor;
        
        public Slot286JackpotProgressionFlyWorker(Slot286FlyJackpotProcessor slot286FlyJackpotProcessor)
        {
            _flyJackpotProcessor = slot286FlyJackpotProcessor;
        }
        
        public Task DoWorkAsync(CancellationToken token)
        {      
            return _flyJackpotProcessor.MoveProgressToAsync(token);
        }
    }
}
