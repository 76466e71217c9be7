/*
 * Builds the enter action for the "StickWalkingIcons" state, which runs the walking-icons
 * controller's async icon creation.
 */
using TelmeRia.Core.Actions;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.WalkingIcons;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot261.Controllers
{
    public class Slot261FreeSpinStateController : StateMachineStateControllerBase
    {
        private readonly IWalkingIconsController _iconsController;
        private readonly IStageHolder _stageHolder;

        protected override string StateName => "StickWalkingIcons";

        public Slot261FreeSpinStateController(IWalkingIconsController iconsController, IStageHolder stageHolder)
        {
            _iconsController = iconsController;
            _stageHolder = stageHolder;
        }

        internal override AbstractIntervalAction GetStateEnterAction()
        {
            // The method group is passed in rather than a started task. The token comes from
            // whichever stage is current when this method is called.
            return new LazyTaskAction(_iconsController.CreateIconsAsync, _stageHolder.CurrentStage.StageCancellationToken);
        }
    }
}
