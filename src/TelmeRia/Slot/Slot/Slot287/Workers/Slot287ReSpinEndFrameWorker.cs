/*
 * Worker that returns the frame, jackpot display and progress panel to their non-respin look after
 * respins end. It picks the progress panel mode from whether the response has any total free
 * spins.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot287.Config;
using TelmeRia.Slot.Slot.Slot287.FreeSpins;
using TelmeRia.Slot.Slot.Slot287.Jackpot;
using TelmeRia.Slot.Slot.Slot287.Progress;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot287.Workers;

internal class Slot287ReSpinEndFrameWorker : IWorker
{
	private readonly Slot287JackpotController _jackpotController;
	private readonly IResponseProvider<SpinResponse> _spinResponse;
	private readonly Slot287ProgressPanelController _progressPanel;
	private readonly Slot287CommonConfig _commonConfig;
	private readonly Slot287FrameController _frame;

	/// <summary>
	/// Re-read from the current response on every access, so the check and the value below are two
	/// separate reads.
	/// </summary>
	private int CurrentProgress => _spinResponse.Current.GetProgressValue(_commonConfig.GlobalProgressId);

	public Slot287ReSpinEndFrameWorker(IResponseProvider<SpinResponse> spinResponse, Slot287JackpotController jackpotController, Slot287FrameController frame, Slot287CommonConfig commonConfig, Slot287ProgressPanelController progressPanel)
	{
		_jackpotController = jackpotController;
		_progressPanel = progressPanel;
		_spinResponse = spinResponse;
		_commonConfig = commonConfig;
		_frame = frame;
	}

	public Task DoWorkAsync(CancellationToken token)
	{
		_frame.SetRegularMode();
		_jackpotController.SetRegularSpinsMode();
		// A full meter is shown empty: with a ProgressMaxSize of 10, a progress of 10 is set as 0,
		// while 7 stays 7.
		int progress = ((CurrentProgress != _commonConfig.ProgressMaxSize) ? CurrentProgress : 0);
		_progressPanel.SetProgress(progress);
		// A TotalFreeSpins of zero selects base game mode; any other value selects free spins
		// mode.
		if (_spinResponse.Current.TotalFreeSpins == 0)
		{
			_progressPanel.SetBaseGameMode();
		}
		else
		{
			_progressPanel.SetFreeSpinsMode();
		}
		return Task.CompletedTask;
	}
}
