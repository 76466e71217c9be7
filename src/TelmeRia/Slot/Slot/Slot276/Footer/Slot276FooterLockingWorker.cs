/*
 * A worker that switches the spin-stop footer to its busy-spin state and completes at once. It
 * ignores the cancellation token and always returns an already-completed task.
 * Slot276FooterUnlockingWorker is its counterpart and returns the footer to idle.
 */
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot276.Footer;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot276.Footer
{
    public class Slot276FooterLockingWorker : IWorker
    {
        private readonly ISpinStopFooter _spinStopFooter;

        public Slot276FooterLockingWorker(ISpinStopFooter spinStopFooter)
        {
            _spinStopFooter = spinStopFooter;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            _spinStopFooter.ToBusySpin();
            return Task.CompletedTask;
        }
    }
}
