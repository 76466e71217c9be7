/*
 * Runs the work for entering the Progressive state. When the state machine enters the state named
 * "Progressive", the controller returns a lazily started action that awaits the progressive
 * controller's progress update, with cancellation tied to a stage token.
 */
using TelmeRia.Slot.Slot.Slot276.Progressive;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Core.Actions;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot276.StateControllers
{
    public class Slot276RegularProgressiveStateController : StateMachineStateControllerBase
    {
        private readonly IStageHolder _stageHolder;
        private readonly Slot276ProgressiveController _progressiveController;

        protected override string StateName => "Progressive";

        public Slot276RegularProgressiveStateController(IStageHolder stageHolder,Slot276ProgressiveController progressiveController)
        {
            _stageHolder = stageHolder;
            _progressiveController = progressiveController;
        }

        internal override AbstractIntervalAction GetStateEnterAction()
        {
            // The cancellation token is read when this action is built. The update is therefore
            // cancelled with the stage that is current at state entry, not with any later stage.
            return new LazyTaskAction(token => _progressiveController.UpdateProgressAsync(token), _stageHolder.CurrentStage.StageCancellationToken);
        }
    }
}
