using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Shared.Slot.WorkersInfra.StateMachine
{
    /// <summary>
    /// Binds a worker to one transition of the game state machine: the transition's animation is
    /// the worker's work, which ends with it or is cancelled when the game leaves the current stage.
    /// </summary>
    public class WorkerTransitionController : TransitionControllerBase
    {
        private readonly IWorker _worker;
        private readonly IStageHolder _stageHolder;
        private readonly TransitionIndex _transitionIndex;

        public WorkerTransitionController(IWorker worker, IStageHolder stageHolder, TransitionIndex transitionIndex)
        {
            _worker = worker;
            _stageHolder = stageHolder;
            _transitionIndex = transitionIndex;
        }

        internal override AbstractIntervalAction BuildTransitionAction()
        {
            return new LazyTaskAction(_worker.DoWorkAsync, _stageHolder.CurrentStage.StageCancellationToken);
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            return _transitionIndex;
        }
    }
}
