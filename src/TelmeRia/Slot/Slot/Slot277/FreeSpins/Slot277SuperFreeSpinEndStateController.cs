/*
 * State controller for the EndOfSuperFreeSpins state. Entering the state runs the free-spins end
 * controller's popup flow as a lazy task action.
 */
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Controllers;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Core.Actions;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot277.FreeSpins
{
    public class Slot277SuperFreeSpinEndStateController : StateMachineStateControllerBase
    {
        private readonly IStageHolder _stageHolder;
        private readonly IFreeSpinsEndController _freeSpinsEndController;

        protected override string StateName => "EndOfSuperFreeSpins";

        public Slot277SuperFreeSpinEndStateController(IStageHolder stageHolder,
            IFreeSpinsEndController freeSpinsEndController)
        {
            _stageHolder = stageHolder;
            _freeSpinsEndController = freeSpinsEndController;
        }

        internal override AbstractIntervalAction GetStateEnterAction()
        {
            // The token comes from the stage that is current when the action is built, so
            // cancelling that stage cancels the popup flow.
            return new LazyTaskAction(_freeSpinsEndController.ShowPopupAsync, _stageHolder.CurrentStage.StageCancellationToken);
        }
    }
}
