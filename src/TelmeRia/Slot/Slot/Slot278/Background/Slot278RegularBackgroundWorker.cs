/*
 * Worker step that switches the background to its regular state; the work is synchronous, so it
 * returns an already completed task and never reads the cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot278.Background
{
    public class Slot278RegularBackgroundWorker : IWorker
    {
        private readonly Slot278BackgroundController _background;

        public Slot278RegularBackgroundWorker(Slot278BackgroundController background)
        {
            _background = background;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            _background.ShowRegularBackground();
            return Task.CompletedTask;
        }
    }
}
