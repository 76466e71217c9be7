/*
 * Binds the "BaseGame" state to Slot272BaseGameFeatureController. Entering the state yields a
 * LazyTaskAction that runs ProcessBaseGameAsync under the current stage's cancellation token.
 */
using TelmeRia.Core.Actions;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot272.StateMachine.StateControllers
{
    internal class Slot272BaseGameFeatureStateController : StateMachineStateControllerBase
    {
        private readonly IStageHolder _stageHolder;
        private readonly Slot272BaseGameFeatureController _baseGameFeatureController;

        protected override string StateName => "BaseGame";

        public Slot272BaseGameFeatureStateController(IStageHolder stageHolder, Slot272BaseGameFeatureController baseGameFeatureController)
        {
            _stageHolder = stageHolder;
            _baseGameFeatureController = baseGameFeatureController;
        }

        internal override AbstractIntervalAction GetStateEnterAction()
        {
            // CurrentStage is read when the action is built, so a stage must exist at state entry
            // or this line throws.
            return new LazyTaskAction(token => _baseGameFeatureController.ProcessBaseGameAsync(token),
                _stageHolder.CurrentStage.StageCancellationToken);
        }
    }
}
