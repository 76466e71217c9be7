/*
 * Worker that switches the slot out of respin mode into the mode that follows, running the
 * switcher's action for that mode on the frame pulse.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using Monosyne;
using Monosyne.Ext;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot287.Workers;

internal class Slot287SwitchFromRespinsWorker : IWorker
{
	private readonly IResponseProvider<SpinResponse> _response;
	private readonly IActionSlotSwitcher _switcher;
	private readonly ISlotSwitcherConfig _config;
	private readonly IFramePulse _pulse;

	public Slot287SwitchFromRespinsWorker(IResponseProvider<SpinResponse> response, IActionSlotSwitcher switcher, ISlotSwitcherConfig config, IFramePulse pulse)
	{
		_response = response;
		_switcher = switcher;
		_config = config;
		_pulse = pulse;
	}

	public Task DoWorkAsync(CancellationToken token)
	{
		// Free spin mode is chosen when the response holds any free spins, and regular mode
		// otherwise. An empty FreeSpins collection sends the slot back to regular play.
		int toMode = ((_response.Current.FreeSpins.Count > 0) ? _config.FreeSpinSlotMode : _config.RegularSlotMode);
		return _pulse.StartActionAsync(_switcher.GetSwitchAction(toMode), token).WithCancellation(token);
	}
}
