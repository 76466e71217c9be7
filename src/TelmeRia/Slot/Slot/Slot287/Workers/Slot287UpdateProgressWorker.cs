/*
 * Worker that refreshes the progress panel for respins. It sets the average bet, animates the
 * progress value when the game has no free spins, and then puts the panel into respins mode.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot287.Config;
using TelmeRia.Slot.Slot.Slot287.Progress;
using TelmeRia.Slot.Slot.Slot287.ReSpins;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot287.Workers;

internal class Slot287UpdateProgressWorker : IWorker
{
	private readonly Slot287ProgressPanelController _progressPanel;
	private readonly IResponseProvider<SpinResponse> _spinResponse;
	private readonly Slot287CommonConfig _commonConfig;
	private readonly Slot287BetProvider _betProvider;

	private int CurrentProgress => _spinResponse.Current.GetProgressValue(_commonConfig.GlobalProgressId);

	public Slot287UpdateProgressWorker(Slot287ProgressPanelController progressPanel, IResponseProvider<SpinResponse> spinResponse, Slot287BetProvider betProvider, Slot287CommonConfig commonConfig)
	{
		_progressPanel = progressPanel;
		_spinResponse = spinResponse;
		_commonConfig = commonConfig;
		_betProvider = betProvider;
	}

	public async global::System.Threading.Tasks.Task DoWorkAsync(CancellationToken token)
	{
		// The average total bet is rounded down before it is set, so 12.7 becomes 12.
		_progressPanel.SetAverageBet(Math.Floor(_betProvider.GetAverageTotalBet()));
		if (_spinResponse.Current.TotalFreeSpins == 0)
		{
			// Awaited, so respins mode is set only after the progress animation finishes. With
			// free spins, the animation is skipped and the mode is set at once.
			await _progressPanel.ShowProgressAsync(CurrentProgress, token);
		}
		_progressPanel.SetReSpinsMode();
	}
}
