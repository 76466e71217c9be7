/*
 * Worker step that enables the progress panels by calling Enable(true). It completes
 * synchronously.
 */
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot276.Progressive.ViewControllers;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot276.Characters
{
    public class Slot276KeysAppearingWorker : IWorker
    {
        private readonly Slot276ProgressPanelsViewController _progressPanelsViewController;

        public Slot276KeysAppearingWorker(Slot276ProgressPanelsViewController progressPanelsViewController)
        {
            _progressPanelsViewController = progressPanelsViewController;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            _progressPanelsViewController.Enable(true);
            return Task.CompletedTask;
        }
    }
}
