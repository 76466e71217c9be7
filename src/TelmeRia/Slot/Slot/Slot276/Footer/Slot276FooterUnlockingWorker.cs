/*
 * A worker that switches the spin-stop footer back to its idle-spin state and completes at once.
 * It ignores the cancellation token and always returns an already-completed task. It reverses what
 * Slot276FooterLockingWorker sets.
 */
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot276.Footer;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot276.Footer
{
    public class Slot276FooterUnlockingWorker : IWorker
    {
        private readonly ISpinStopFooter _spinStopFooter;

        public Slot276FooterUnlockingWorker(ISpinStopFooter spinStopFooter)
        {
            _spinStopFooter = spinStopFooter;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            _spinStopFooter.ToIdleSpin();
            return Task.CompletedTask;
        }
    }
}
