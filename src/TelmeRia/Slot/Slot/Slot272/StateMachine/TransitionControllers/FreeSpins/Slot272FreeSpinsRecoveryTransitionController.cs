/*
 * Runs the free-spins controller's recovery sequence when the state machine moves from "InitGame"
 * to "FreeSpinRecovery". The built action wraps RecoveryFreeSpinsAsync in a LazyTaskAction tied to
 * the current stage's cancellation token.
 */
using TelmeRia.Core.Actions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot272.StateMachine.TransitionControllers.FreeSpins
{
    internal class Slot272FreeSpinsRecoveryTransitionController : TransitionControllerBase
    {
        private readonly IStageHolder _stageHolder;
        private readonly Slot272FreeSpinsController _freeSpinsController;

        public Slot272FreeSpinsRecoveryTransitionController(
            IStageHolder stageHolder, Slot272FreeSpinsController freeSpinsController)
        {
            _stageHolder = stageHolder;
            _freeSpinsController = freeSpinsController;
        }

        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // The stage's cancellation token is read here, when the action is built, not later
            // when its task starts.
            return new LazyTaskAction(token => _freeSpinsController.RecoveryFreeSpinsAsync(token),
                _stageHolder.CurrentStage.StageCancellationToken);
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            // Both state names must match the InitToFreeSpinRecovery transition as registered, or
            // this controller is not selected for it.
            return TransitionIndex.FromType<InitToFreeSpinRecovery<SpinResponse>>("InitGame", "FreeSpinRecovery");
        }
    }
}
