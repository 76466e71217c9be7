/*
 * Supplies the enter action for the Scatter state, which runs the scatter action provider's
 * asynchronous play as an interval action.
 */
namespace TelmeRia.Slot.Slot.Slot270.StateControllers
{
    using Core.Actions;
    using Monosyne.Actions;
    using Monosyne.Actions.Interval;
    using Shared.Slot.SlotCommon.GameStateMachine.State;
    using Slots.Common.StagesBase;
    using Transitions;

    internal class Slot270ScatterGameStateController : StateMachineStateControllerBase
    {
        private readonly Slot270ScatterActionProvider _scatterActionProvider;
        private readonly IStageHolder _stageHolder;

        protected override string StateName => "Scatter";

        public Slot270ScatterGameStateController(
            Slot270ScatterActionProvider scatterActionProvider,
            IStageHolder stageHolder
        )
        {
            _scatterActionProvider = scatterActionProvider;
            _stageHolder = stageHolder;
        }

        internal override AbstractIntervalAction GetStateEnterAction()
        {
            // The call sits in a lambda, so it isn't made here; the stage token is read now, when
            // the enter action is built, and is passed to that call.
            return new LazyTaskAction(
                token => _scatterActionProvider.PlayScatterAsync(token),
                _stageHolder.CurrentStage.StageCancellationToken
            );
        }
    }
}
