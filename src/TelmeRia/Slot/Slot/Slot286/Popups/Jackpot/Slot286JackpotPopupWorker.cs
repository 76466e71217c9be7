/*
 * Opens a jackpot popup for each configured jackpot that the latest response shows as won.
 * DoWorkAsync walks _jackpotConfig.JackpotIndexNames in order and reads each index's progressive
 * state from LastResponse. It tests that state with the "JackpotWin" condition. On a win it awaits
 * the popup and then JackpotPopupDelay before moving to the next jackpot, so several wins show one
 * after another.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot286.Jackpot;
using Monosyne;
using Slots.Common.API.Model.Machine;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot286.Popups.Jackpot
{
	public class Slot286JackpotPopupWorker : IWorker
	{
		private readonly IFramePulse _framePulse;
		private readonly IMachineOpenPopupManager _machineOpenPopupManager;
		private readonly IStartGameResponseProvider _startGameResponseProvider;
		private readonly IResponseProvider<SpinResponse> _responseProvider;
		private readonly Slot286JackpotConfig _jackpotConfig;
		private readonly ICondition<ProgressiveState> _winCondition;

		/// <summary>
		/// While no spin response is current, this falls back to the start-game response's spin, so
		/// the check also works right after the game loads.
		/// </summary>
		private SpinResponse LastResponse => _responseProvider.Current ?? _startGameResponseProvider.Response.SpinResponse;

		public Slot286JackpotPopupWorker(
			IFramePulse framePulse,
			IMachineOpenPopupManager machineOpenPopupManager,
			IStartGameResponseProvider startGameResponseProvider,
			IResponseProvider<SpinResponse> responseProvider,
			IConditionProvider conditionProvider,
			Slot286JackpotConfig jackpotConfig)
		{
			_framePulse = framePulse;
			_machineOpenPopupManager = machineOpenPopupManager;
			_startGameResponseProvider = startGameResponseProvider;
			_responseProvider = responseProvider;
			_jackpotConfig = jackpotConfig;
			_winCondition = conditionProvider.GetGenericCondition<ProgressiveState>("JackpotWin");
		}

		public async Task DoWorkAsync(CancellationToken token)
		{
			foreach (var jackpot in _jackpotConfig.JackpotIndexNames)
			{
				if (!LastResponse.TryGetProgressiveState(jackpot.Key, out var jackpotState))
				{
					// A jackpot with no progressive state ends the whole pass, so the jackpots
					// after it in the config are not checked.
					return;
				}
				if (_winCondition.IsSatisfied(jackpotState))
				{
					var jackpotDto = new Slot286JackpotDto(jackpot.Value);
					await _machineOpenPopupManager.OpenPopupAsync<Slot286JackpotPopupController, Slot286JackpotDto, Unit>(jackpotDto, token, isUnique: true);
					await GameTimer.Wait(_jackpotConfig.JackpotPopupDelay, _framePulse, token);
				}
			}
		}
	}
}
