/*
 * Shows the jackpot when the state machine takes the Stop to Jackpot transition. The display is
 * delegated to the jackpot controller and cancelled with the current stage.
 */
using TelmeRia.Core.Actions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.Slot.Slot275.Jackpot;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot275.Transitions
{
	public class Slot275JackpotTransitionController : TransitionControllerBase
	{
		private readonly ISlot275JackpotController _controller;

		private readonly IStageHolder _stage;

		public Slot275JackpotTransitionController(ISlot275JackpotController controller, IStageHolder stage)
		{
			_controller = controller;
			_stage = stage;
		}

		internal override AbstractIntervalAction BuildTransitionAction()
		{
			// ShowJackpotAsync is called only from inside the lambda. The cancellation token is
			// captured from the stage current at build time.
			return new LazyTaskAction(token => _controller.ShowJackpotAsync(token), _stage.CurrentStage.StageCancellationToken);
		}

		protected override TransitionIndex GetTransitionIndex()
		{
			// Other controllers use the same ConditionalResponseTransition type, so only the Stop
			// and Jackpot state pair tells this one apart.
			return TransitionIndex.FromType<ConditionalResponseTransition<SpinResponse>>("Stop", "Jackpot");
		}
	}
}
