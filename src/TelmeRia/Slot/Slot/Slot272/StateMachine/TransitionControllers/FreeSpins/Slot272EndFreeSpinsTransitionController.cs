/*
 * Binds Slot272FreeSpinsController.EndFreeSpinsAsync to the StopToEndFreeSpin transition from
 * "Stop" to "EndOfFreeSpins". The method runs as a LazyTaskAction under the current stage's
 * cancellation token, and it shares the free-spins controller with the begin transition.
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
    internal class Slot272EndFreeSpinsTransitionController : TransitionControllerBase
    {
        private readonly IStageHolder _stageHolder;
        private readonly Slot272FreeSpinsController _freeSpinsController;

        public Slot272EndFreeSpinsTransitionController(IStageHolder stageHolder, Slot272FreeSpinsController freeSpinsController)
        {
            _stageHolder = stageHolder;
            _freeSpinsController = freeSpinsController;
        }

        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // The stage token reaches every awaited step of EndFreeSpinsAsync, including the end
            // popup.
            return new LazyTaskAction(token => _freeSpinsController.EndFreeSpinsAsync(token),
                _stageHolder.CurrentStage.StageCancellationToken);
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            return TransitionIndex.FromType<StopToEndFreeSpin<SpinResponse>>("Stop", "EndOfFreeSpins");
        }
    }
}
