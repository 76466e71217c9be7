/*
 * Worker that plays out a jackpot win. When the respin data holds a positive jackpot, it starts
 * the jackpot animation, shows the jackpot popup with the amount, announces the amount through an
 * Update and a Win message, and then waits for a configured delay. With a zero or negative
 * jackpot, the worker completes at once and does nothing.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.Events.RespinEvents;
using TelmeRia.Slot.Slot.Slot287.Config;
using TelmeRia.Slot.Slot.Slot287.Jackpot;
using TelmeRia.Slot.Slot.Slot287.ReSpins;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Slots.Common;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot287.Workers;

internal class Slot287JackpotWinWorker : IWorker
{
	private readonly IResponseProvider<SpinResponse> _spinResponse;
	private readonly Slot287JackpotController _jackpotController;
	private readonly Slot287RespinWinDataProvider _dataProvider;
	private readonly Slot287RespinsConfig _respinConfig;
	private readonly IEventAggregator _eventAggregator;
	private readonly SlotStagePopupController _popups;
	private readonly IFramePulse _pulse;

	public Slot287JackpotWinWorker(Slot287JackpotController jackpotController, IResponseProvider<SpinResponse> spinResponse, Slot287RespinsConfig respinConfig, Slot287RespinWinDataProvider dataProvider, IEventAggregator eventAggregator, SlotStagePopupController popups, IFramePulse pulse)
	{
		_eventAggregator = eventAggregator;
		_jackpotController = jackpotController;
		_spinResponse = spinResponse;
		_respinConfig = respinConfig;
		_dataProvider = dataProvider;
		_pulse = pulse;
		_popups = popups;
	}

	public async global::System.Threading.Tasks.Task DoWorkAsync(CancellationToken token)
	{
		// Read once and captured, so the popup and both messages use the same amount.
		long jackpotWin = _dataProvider.GetJackpotWin();
		if (jackpotWin > 0)
		{
			_jackpotController.StartWinAnimation();
			// Awaited, so the Update and Win messages are sent only after the popup task
			// completes.
			await _popups.ShowNewPopupV3Async(delegate(Slot287JackpotPopup p)
			{
				p.SetWin(jackpotWin);
			}, token);
			_eventAggregator.SendMessage(new Update(jackpotWin));
			_eventAggregator.SendMessage(new Win(jackpotWin, _spinResponse.Current.FreeSpinsAmount));
			// Awaited as the last step, so whatever runs after this worker also waits out the
			// DelayAfterJackpotWin pause.
			await _pulse.StartActionAsync(new DelayAction(_respinConfig.DelayAfterJackpotWin), token).WithCancellation(token);
		}
	}
}
