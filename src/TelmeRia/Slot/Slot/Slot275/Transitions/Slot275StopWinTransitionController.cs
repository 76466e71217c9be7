/*
 * Plays the extra win line display on the Stop to ExtraWinLine transition. It picks a sequential
 * animation during free spins and a parallel one otherwise, then runs it through the extra win
 * line controller under the current stage's cancellation token.
 */
using TelmeRia.Core.Actions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.Slot.Slot275.ExtraWinLine;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot275.Transitions
{
	public class Slot275StopWinTransitionController : TransitionControllerBase
	{
		private readonly ISlot275ExtraWinLineController _winLineController;

		private readonly IConditionProvider _conditionProvider;

		private readonly IStageHolder _stage;

		public Slot275StopWinTransitionController(ISlot275ExtraWinLineController winLineController, IConditionProvider conditionProvider, IStageHolder stage)
		{
			_winLineController = winLineController;
			_conditionProvider = conditionProvider;
			_stage = stage;
		}

		internal override AbstractIntervalAction BuildTransitionAction()
		{
			// The IsFreeSpins condition is evaluated once, while the action is being built, not
			// when it runs. The lambda captures this bool, so a free-spin state that changes
			// between build and run does not change the chosen animation.
			bool isFreeSpins = _conditionProvider.GetCondition<ICondition>("IsFreeSpins").IsSatisfied();

			// When isFreeSpins is true, ShowSequentialWinAsync runs; when it is false,
			// ShowParallelWinAsync runs.
			return new LazyTaskAction(
				token => isFreeSpins 
					? _winLineController.ShowSequentialWinAsync(token)
					: _winLineController.ShowParallelWinAsync(token),
				_stage.CurrentStage.StageCancellationToken);
		}

		protected override TransitionIndex GetTransitionIndex()
		{
			// Shares the ConditionalResponseTransition type with the jackpot and wild line
			// controllers and is told apart by the Stop and ExtraWinLine states.
			return TransitionIndex.FromType<ConditionalResponseTransition<SpinResponse>>("Stop", "ExtraWinLine");
		}
	}
}
