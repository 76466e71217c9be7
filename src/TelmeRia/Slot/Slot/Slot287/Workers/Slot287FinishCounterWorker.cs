/*
 * Worker that runs the counter panel's completion action on the frame pulse. It returns the task
 * for that action, wrapped with WithCancellation on the same token used to start it.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot137;
using Monosyne;
using Monosyne.Ext;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot287.Workers;

internal class Slot287FinishCounterWorker : IWorker
{
    private readonly ISlot137RespinCounterPanel _counterPanel;
    private readonly IFramePulse _pulse;

    public Slot287FinishCounterWorker(ISlot137RespinCounterPanel counterPanel, IFramePulse pulse)
    {
        _counterPanel = counterPanel;
        _pulse = pulse;
    }

    public Task DoWorkAsync(CancellationToken token)
    {
        return _pulse.StartActionAsync(_counterPanel.GetCompleteAction(), token).WithCancellation(token);
    }
}
