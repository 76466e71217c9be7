/*
 * Starts free spins when the state machine moves from Scatter to FreeSpin. The work is handed to
 * the free-spin controller and cancelled by the current stage's token.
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
	public class Slot275FreeSpinStartTransitionController : TransitionControllerBase
	{
		private readonly ISlot275FreeSpinController _controller;

		private readonly IStageHolder _stage;

		public Slot275FreeSpinStartTransitionController(ISlot275FreeSpinController controller, IStageHolder stage)
		{
			_controller = controller;
			_stage = stage;
		}

		internal override AbstractIntervalAction BuildTransitionAction()
		{
			// The start call is wrapped in a lambda, so building the action starts no task. The
			// token comes from the stage that is current at build time.
			return new LazyTaskAction(token => _controller.StartFreeSpinsAsync(token), _stage.CurrentStage.StageCancellationToken);
		}

		protected override TransitionIndex GetTransitionIndex()
		{
			// Matches ScatterToFreeSpin from state Scatter to state FreeSpin.
			return TransitionIndex.FromType<ScatterToFreeSpin<SpinResponse>>("Scatter", "FreeSpin");
		}
	}
}
