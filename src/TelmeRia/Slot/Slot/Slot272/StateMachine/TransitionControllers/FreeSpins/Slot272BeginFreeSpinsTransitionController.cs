/*
 * Binds Slot272FreeSpinsController.BeginFreeSpinsAsync to the ScatterToFreeSpin transition from
 * "Scatter" to "FreeSpin". The method runs as a LazyTaskAction under the current stage's
 * cancellation token.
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
    internal class Slot272BeginFreeSpinsTransitionController : TransitionControllerBase
    {
        private readonly IStageHolder _stageHolder;
        private readonly Slot272FreeSpinsController _freeSpinsController;

        public Slot272BeginFreeSpinsTransitionController(IStageHolder stageHolder, Slot272FreeSpinsController freeSpinsController)
        {
            _stageHolder = stageHolder;
            _freeSpinsController = freeSpinsController;
        }

        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // The stage token reaches the start popup, the delay, the background change and the
            // battle steps of BeginFreeSpinsAsync.
            return new LazyTaskAction(token => _freeSpinsController.BeginFreeSpinsAsync(token),
                _stageHolder.CurrentStage.StageCancellationToken);
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            // The transition type together with the source and target state names decides which
            // transition this controller serves.
            return TransitionIndex.FromType<ScatterToFreeSpin<SpinResponse>>("Scatter", "FreeSpin");
        }
    }
}
