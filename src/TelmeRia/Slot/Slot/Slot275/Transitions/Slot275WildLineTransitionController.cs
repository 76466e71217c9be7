/*
 * Shows the new free-spins line on the Stop to WildWinLine transition. It uses the free-spin
 * controller rather than a separate line controller, and the current stage's token cancels it.
 */
using TelmeRia.Core.Actions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.Slot.Slot275.FreeSpins;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot275.Transitions
{
	public class Slot275WildLineTransitionController : TransitionControllerBase
	{
		private readonly ISlot275FreeSpinController _controller;

		private readonly IStageHolder _stage;

		public Slot275WildLineTransitionController(ISlot275FreeSpinController controller, IStageHolder stage)
		{
			_controller = controller;
			_stage = stage;
		}

		internal override AbstractIntervalAction BuildTransitionAction()
		{
			// The call is deferred inside a lambda. The stage token is read while the action is
			// built.
			return new LazyTaskAction(token => _controller.ShowNewFreeSpinsLineAsync(token), _stage.CurrentStage.StageCancellationToken);
		}

		protected override TransitionIndex GetTransitionIndex()
		{
			// Matches ConditionalResponseTransition from Stop to WildWinLine, telling it apart
			// from the Jackpot and ExtraWinLine transitions of the same type.
			return TransitionIndex.FromType<ConditionalResponseTransition<SpinResponse>>("Stop", "WildWinLine");
		}
	}
}
