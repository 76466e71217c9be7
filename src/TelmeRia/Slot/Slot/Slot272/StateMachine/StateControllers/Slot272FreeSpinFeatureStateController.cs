/*
 * Binds the "FreeSpinFeature" state to Slot272FreeSpinFeatureController. Entering the state yields
 * a LazyTaskAction that runs ProcessFreeSpinFeatureAsync under the current stage's cancellation
 * token.
 */
using TelmeRia.Core.Actions;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot272.StateMachine.StateControllers
{
    internal class Slot272FreeSpinFeatureStateController : StateMachineStateControllerBase
    {
        private readonly IStageHolder _stageHolder;
        private readonly Slot272FreeSpinFeatureController _freeSpinFeatureController;

        protected override string StateName => "FreeSpinFeature";

        public Slot272FreeSpinFeatureStateController(IStageHolder stageHolder, Slot272FreeSpinFeatureController freeSpinFeatureController)
        {
            _stageHolder = stageHolder;
            _freeSpinFeatureController = freeSpinFeatureController;
        }

        internal override AbstractIntervalAction GetStateEnterAction()
        {
            // The stage token is read once, when this action is built, and not when the lambda
            // runs.
            return new LazyTaskAction(token => _freeSpinFeatureController.ProcessFreeSpinFeatureAsync(token),
                _stageHolder.CurrentStage.StageCancellationToken);
        }
    }
}
