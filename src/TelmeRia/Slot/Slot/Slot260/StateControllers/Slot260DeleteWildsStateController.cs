/*
 * Runs the sticky icons controller's DeleteStickyWildsIcons as the enter action of the DeleteWilds
 * state. The behavior enters that state from Idle when IsWildsExist holds, and leaves it for
 * MakeRequest.
 */
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot260.StateControllers
{
    internal class Slot260DeleteWildsStateController : StateMachineStateControllerBase
    {
        private readonly Slot260StickyIconsController _slot260StickyIconsController;

        /// <summary>
        /// Must equal the Id given to the ExclusiveState that the behavior builds.
        /// </summary>
        protected override string StateName => "DeleteWilds";

        public Slot260DeleteWildsStateController(Slot260StickyIconsController slot260StickyIconsController)
        {
            _slot260StickyIconsController = slot260StickyIconsController;
        }

        internal override AbstractIntervalAction GetStateEnterAction()
        {
            return new Monosyne.Actions.FuncIntervalAction(_slot260StickyIconsController.DeleteStickyWildsIcons, true);
        }
    }
}
