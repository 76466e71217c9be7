/*
 * Worker step that returns the glow panel view to its default state. It completes synchronously.
 */
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot276.Characters.ViewControllers;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot276.Characters
{
    public class Slot276GlowPanelDisappearingWorker : IWorker
    {
        private readonly Slot276GlowPanelViewController _glowPanelViewController;

        public Slot276GlowPanelDisappearingWorker(Slot276GlowPanelViewController glowPanelViewController)
        {
            _glowPanelViewController = glowPanelViewController;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            _glowPanelViewController.Default();
            return Task.CompletedTask;
        }
    }
}
