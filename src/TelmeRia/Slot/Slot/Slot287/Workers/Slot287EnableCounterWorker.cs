/*
 * Worker that shows the respin counter panel, giving it the respin count from the current spin
 * response and running the resulting show action on the frame pulse.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot137;
using Monosyne;
using Monosyne.Ext;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot287.Workers;

internal class Slot287EnableCounterWorker : IWorker
{
	private readonly IResponseProvider<SpinResponse> _response;
	private readonly ISlot137RespinCounterPanel _counterPanel;
	private readonly IFramePulse _pulse;

	public Slot287EnableCounterWorker(IResponseProvider<SpinResponse> response, ISlot137RespinCounterPanel counterPanel, IFramePulse pulse)
	{
		_counterPanel = counterPanel;
		_response = response;
		_pulse = pulse;
	}

	public Task DoWorkAsync(CancellationToken token)
	{
		// Read when the worker runs, so the panel shows the count from whatever response is
		// current at that point.
		int reSpinCount = _response.Current.ReSpinCount;
		return _pulse.StartActionAsync(_counterPanel.GetShowAction(reSpinCount), token).WithCancellation(token);
	}
}
