/*
 * Worker that switches the slot into respin mode by running the switcher's action for the
 * configured RespinSlotMode on the frame pulse. Unlike the switch back, the target mode does not
 * depend on the response.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using Monosyne;
using Monosyne.Ext;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot287.Workers;

internal class Slot287SwitchToRespinsWorker : IWorker
{
    private readonly IActionSlotSwitcher _switcher;
    private readonly ISlotSwitcherConfig _config;
    private readonly IFramePulse _pulse;

    public Slot287SwitchToRespinsWorker(IActionSlotSwitcher switcher, ISlotSwitcherConfig config, IFramePulse pulse)
    {
        _switcher = switcher;
        _config = config;
        _pulse = pulse;
    }

    public Task DoWorkAsync(CancellationToken token)
    {
        return _pulse.StartActionAsync(_switcher.GetSwitchAction(_config.RespinSlotMode), token).WithCancellation(token);
    }
}
