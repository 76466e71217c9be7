/*
 * Runs the free-spin ending when the state machine moves from Stop to EndOfFreeSpins. The
 * transition's action calls the free-spin controller and is cancelled by the current stage's
 * token.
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
	public class Slot275FreeSpinEndTransitionController : TransitionControllerBase
	{
		private readonly ISlot275FreeSpinController _controller;

		private readonly IStageHolder _stage;

		public Slot275FreeSpinEndTransitionController(ISlot275FreeSpinController controller, IStageHolder stage)
		{
			_controller = controller;
			_stage = stage;
		}

		internal override AbstractIntervalAction BuildTransitionAction()
		{
			// The controller call sits inside a lambda, so no task starts while the action is
			// built. The stage's cancellation token, by contrast, is read now, when the action is
			// built.
			return new LazyTaskAction(token => _controller.EndFreeSpinsAsync(token), _stage.CurrentStage.StageCancellationToken);
		}

		protected override TransitionIndex GetTransitionIndex()
		{
			// Matches the StopToEndFreeSpin transition type from state Stop to state
			// EndOfFreeSpins.
			return TransitionIndex.FromType<StopToEndFreeSpin<SpinResponse>>("Stop", "EndOfFreeSpins");
		}
	}
}
