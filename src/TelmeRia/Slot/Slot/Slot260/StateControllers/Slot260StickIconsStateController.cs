/*
 * Makes entering StickIcons run the sticky icons controller's OnStickIconsProcessAsync under the
 * current stage's cancellation token. StickIcons follows Stop unconditionally, and every outcome
 * transition of the round starts from it.
 */
using TelmeRia.Core.Actions;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot260.StateControllers
{
    internal class Slot260StickIconsStateController : StateMachineStateControllerBase
    {
        private readonly IStageHolder _holder;
        private readonly Slot260StickyIconsController _slot260StickyIconsController;

        /// <summary>
        /// Must match the response state name added in the behavior.
        /// </summary>
        protected override string StateName => "StickIcons";

        public Slot260StickIconsStateController(IStageHolder holder,
            Slot260StickyIconsController slot260StickyIconsController)
        {
            _holder = holder;
            _slot260StickyIconsController = slot260StickyIconsController;
        }

        internal override AbstractIntervalAction GetStateEnterAction()
        {
            return new LazyTaskAction(_slot260StickyIconsController.OnStickIconsProcessAsync, _holder.CurrentStage.StageCancellationToken);
        }
    }
}
