/*
 * On entering the "Scatter" state, runs the scatter game controller's PlayAsync as a lazy task
 * action that receives the current stage's cancellation token.
 */
using TelmeRia.Core.Actions;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Slot.Slot.Slot261.ScatterGame;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot261.Controllers
{
    public class Slot261ScatterStateController : StateMachineStateControllerBase
    {
        private readonly Slot261ScatterGameController _controller;
        private readonly IStageHolder _stageHolder;

        protected override string StateName => "Scatter";

        public Slot261ScatterStateController(Slot261ScatterGameController controller, IStageHolder stageHolder)
        {
            _controller = controller;
            _stageHolder = stageHolder;
        }

        internal override AbstractIntervalAction GetStateEnterAction()
        {
            var token = _stageHolder.CurrentStage.StageCancellationToken;
            // PlayAsync is passed as a method group, not called here, so the scatter game starts
            // only when the action runs. The token is read when the enter action is built.
            return new LazyTaskAction(_controller.PlayAsync, token);
        }
    }
}
