/*
 * Worker that turns scatter mode off on the spin-stop footer each time it runs. It has no
 * condition and returns an already completed task.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Footer;

namespace TelmeRia.Slot.Slot.Slot276.Footer;


public class Slot276DisableFsIndicatorWorker : IWorker
{
    private readonly ISpinStopFooter _spinStopFooter;

    public Slot276DisableFsIndicatorWorker(ISpinStopFooter spinStopFooter)
    {
        _spinStopFooter = spinStopFooter;
    }

    public Task DoWorkAsync(CancellationToken token)
    {
        _spinStopFooter.SetScatterMode(false);
        return Task.CompletedTask;
    }
}
