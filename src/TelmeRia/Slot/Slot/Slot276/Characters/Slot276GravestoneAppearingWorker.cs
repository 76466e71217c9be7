/*
 * Worker step that enables the gravestone panels by calling Enable(true). It completes
 * synchronously, and Slot276GravestoneDisappearingWorker makes the matching Enable(false) call.
 */
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot276.Progressive.ViewControllers;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot276.Characters
{
    public class Slot276GravestoneAppearingWorker : IWorker
    {
        private readonly Slot276GravestonePanelsViewController _gravestonePanelsViewController;

        public Slot276GravestoneAppearingWorker(Slot276GravestonePanelsViewController gravestonePanelsViewController)
        {
            _gravestonePanelsViewController = gravestonePanelsViewController;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            _gravestonePanelsViewController.Enable(true);
            return Task.CompletedTask;
        }
    }
}
