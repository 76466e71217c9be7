/*
 * Binds the "MegaSymbol" state to Slot272MegaSymbolFeatureController. Entering the state yields a
 * LazyTaskAction that runs ProcessMegaSymbolAsync under the current stage's cancellation token.
 */
using TelmeRia.Core.Actions;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot272.StateMachine.StateControllers
{
    internal class Slot272MegaSymbolFeatureStateController : StateMachineStateControllerBase
    {
        private readonly IStageHolder _stageHolder;
        private readonly Slot272MegaSymbolFeatureController _megaSymbolFeatureController;

        protected override string StateName => "MegaSymbol";

        public Slot272MegaSymbolFeatureStateController(IStageHolder stageHolder, Slot272MegaSymbolFeatureController megaSymbolFeatureController)
        {
            _stageHolder = stageHolder;
            _megaSymbolFeatureController = megaSymbolFeatureController;
        }

        internal override AbstractIntervalAction GetStateEnterAction()
        {
            // CurrentStage is read when the action is built, so its token is fixed from that
            // moment on.
            return new LazyTaskAction(token => _megaSymbolFeatureController.ProcessMegaSymbolAsync(token),
                _stageHolder.CurrentStage.StageCancellationToken);
        }
    }
}
