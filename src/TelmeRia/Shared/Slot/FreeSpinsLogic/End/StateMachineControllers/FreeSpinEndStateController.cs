using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;
using TelmeRia.Core.Actions;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Controllers;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.End.StateMachineControllers
{
    /// <summary>
    /// Attached to the "EndOfFreeSpins" state; on entering it, shows the end of free spins popup,
    /// cancelled together with the current stage.
    /// </summary>
    public class FreeSpinEndStateController : StateMachineStateControllerBase
    {
        private readonly IStageHolder _stageHolder;
        private readonly IFreeSpinsEndController _endController;

        protected override string StateName => "EndOfFreeSpins";

        public FreeSpinEndStateController(IStageHolder stageHolder, IFreeSpinsEndController endController)
        {
            _stageHolder = stageHolder;
            _endController = endController;
        }

        internal override AbstractIntervalAction GetStateEnterAction()
        {
            return new LazyTaskAction(_endController.ShowPopupAsync, _stageHolder.CurrentStage.StageCancellationToken);
        }
    }
}
