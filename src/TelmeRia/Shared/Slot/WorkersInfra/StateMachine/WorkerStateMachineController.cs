using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Shared.Slot.WorkersInfra.StateMachine
{
    /// <summary>
    /// Binds a worker to the state of the game state machine named stateName: entering the state
    /// runs the worker's work, which is cancelled when the game leaves the current stage.
    /// </summary>
    public class WorkerStateMachineController : StateMachineStateControllerBase
    {
        private readonly IWorker _worker;
        private readonly IStageHolder _stageHolder;
        private readonly string _stateName;

        public WorkerStateMachineController(IWorker worker, IStageHolder stageHolder, string stateName)
        {
            _worker = worker;
            _stageHolder = stageHolder;
            _stateName = stateName;
        }

        protected override string StateName => _stateName;

        internal override AbstractIntervalAction GetStateEnterAction()
        {
            return new LazyTaskAction(_worker.DoWorkAsync, _stageHolder.CurrentStage.StageCancellationToken);
        }
    }
}
