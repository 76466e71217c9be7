/*
 * Makes entering MakeRequest run the sticky icons controller's OnSpinProcessAsync, cancellable
 * through the current stage's token. In this slot's behavior, MakeRequest is entered from
 * DeleteWilds.
 */
using TelmeRia.Core.Actions;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot260.StateControllers
{
    public class Slot260MakeRequestStateController : StateMachineStateControllerBase
    {
        private readonly IStageHolder _holder;
        private readonly Slot260StickyIconsController _stickyIconsController;

        protected override string StateName => "MakeRequest";

        public Slot260MakeRequestStateController(IStageHolder holder, Slot260StickyIconsController stickyIconsController)
        {
            _holder = holder;
            _stickyIconsController = stickyIconsController;
        }

        internal override AbstractIntervalAction GetStateEnterAction()
        {
            // The method group is passed, not invoked, so no async work starts while the action is
            // only being built.
            return new LazyTaskAction(_stickyIconsController.OnSpinProcessAsync, _holder.CurrentStage.StageCancellationToken);
        }
    }
}
