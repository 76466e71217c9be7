/*
 * Restores an interrupted free-spin session when the state machine moves from FreeSpinRecovery to
 * FreeSpin. It calls the free-spin controller under the current stage's cancellation token.
 */
using TelmeRia.Core.Actions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.Slot.Slot275.FreeSpins;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot275.Transitions
{
	public class Slot275FreeSpinRecoveryTransitionController : TransitionControllerBase
	{
		private readonly ISlot275FreeSpinController _controller;

		private readonly IStageHolder _stage;

		public Slot275FreeSpinRecoveryTransitionController(ISlot275FreeSpinController controller, IStageHolder stage)
		{
			_controller = controller;
			_stage = stage;
		}

		internal override AbstractIntervalAction BuildTransitionAction()
		{
			// The restore call is deferred inside a lambda. The stage token is fixed when the
			// action is built, so the recovery is cancelled with that stage.
			return new LazyTaskAction(token => _controller.RestoreFreeSpinsAsync(token), _stage.CurrentStage.StageCancellationToken);
		}

		protected override TransitionIndex GetTransitionIndex()
		{
			// Matches FreeSpinRecoveryToFreeSpin between the FreeSpinRecovery and FreeSpin states.
			return TransitionIndex.FromType<FreeSpinRecoveryToFreeSpin<SpinResponse>>("FreeSpinRecovery", "FreeSpin");
		}
	}
}
