/*
 * Worker that plays the sticky win animation followed by a configured pause before respins end. It
 * runs both as one action on the frame pulse.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Slot.Slot242.Sticky;
using TelmeRia.Slot.Slot.Slot287.Config;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot287.Workers;

internal class Slot287StickyWinWorker : IWorker
{
	private readonly ISlot242StickyProcessor _processor;
	private readonly Slot287RespinsConfig _config;
	private readonly IFramePulse _pulse;

	public Slot287StickyWinWorker(ISlot242StickyProcessor processor, IFramePulse pulse, Slot287RespinsConfig config)
	{
		_processor = processor;
		_config = config;
		_pulse = pulse;
	}

	public Task DoWorkAsync(CancellationToken token)
	{
		// The delay is the second element of the sequence, so the DelayBeforeRespinsEnd pause
		// counts from the end of the win animation.
		SequenceInterval action = new SequenceInterval(_processor.GetWinAnimation(), new DelayAction(_config.DelayBeforeRespinsEnd));
		return _pulse.StartActionAsync(action, token).WithCancellation(token);
	}
}
