/*
 * Worker that sets the respin counter panel straight to zero through a manual update and completes
 * at once, starting no action on the frame pulse.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot137;

namespace TelmeRia.Slot.Slot.Slot287.Workers;

internal class Slot287ResetCounterWorker : IWorker
{
    private readonly ISlot137RespinCounterPanel _counterPanel;

    public Slot287ResetCounterWorker(ISlot137RespinCounterPanel counterPanel)
    {
        _counterPanel = counterPanel;
    }

    public Task DoWorkAsync(CancellationToken token)
    {
        _counterPanel.ManualUpdate(0);
        return Task.CompletedTask;
    }
}
