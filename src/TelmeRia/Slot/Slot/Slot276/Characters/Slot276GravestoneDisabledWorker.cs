/*
 * Worker step that hides the gravestone panels. This is a different call from the Enable(false)
 * used by the disappearing worker. It completes synchronously.
 */
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot276.Progressive.ViewControllers;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot276.Characters
{
    public class Slot276GravestoneDisabledWorker : IWorker
    {
        private readonly Slot276GravestonePanelsViewController _gravestonePanelsViewController;

        public Slot276GravestoneDisabledWorker(Slot276GravestonePanelsViewController gravestonePanelsViewController)
        {
            _gravestonePanelsViewController = gravestonePanelsViewController;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            _gravestonePanelsViewController.Hide();
            return Task.CompletedTask;
        }
    }
}
