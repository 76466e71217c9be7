/*
 * Clears the injected counter controller's counter and returns an already completed task, so the
 * work is synchronous and the cancellation token is never checked.
 */
using TelmeRia.Slot.Slot.Slot290.FreeSpins.Counter;
using Monosyne;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using System.Threading;

namespace TelmeRia.Slot.Slot.Slot290.Worker
{
    public class Slot290InitGameWorker : IWorker
    {
        private readonly Slot290CounterController _counterController;

        public Slot290InitGameWorker(Slot290CounterController counterController)
        {
            _counterController = counterController;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            _counterController.ClearCounter();
            return Task.CompletedTask;
        }
    }
}
