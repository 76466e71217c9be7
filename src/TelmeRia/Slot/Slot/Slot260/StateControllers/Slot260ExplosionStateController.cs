/*
 * Supplies the Explosion state's enter action, which wraps the sticky icons controller's
 * OnExplosionProccesAsync and ties it to the current stage's cancellation token. The behavior
 * enters Explosion from StickIcons when IsExplosion holds, and the footer sends a win message when
 * Explosion exits.
 */
using TelmeRia.Core.Actions;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot260.StateControllers
{
    internal class Slot260ExplosionStateController : StateMachineStateControllerBase
    {
        private readonly Slot260StickyIconsController _slot260StickyIconsController;
        private readonly IStageHolder _stageHolder;

        protected override string StateName => "Explosion";

        public Slot260ExplosionStateController(Slot260StickyIconsController slot260StickyIconsController,
            IStageHolder stageHolder)
        {
            _slot260StickyIconsController = slot260StickyIconsController;
            _stageHolder = stageHolder;
        }

        internal override AbstractIntervalAction GetStateEnterAction()
        {
            // CurrentStage is read each time this method is called, so the token belongs to the
            // stage that is active at that moment.
            return new LazyTaskAction(_slot260StickyIconsController.OnExplosionProccesAsync, _stageHolder.CurrentStage.StageCancellationToken);
        }
    }
}
