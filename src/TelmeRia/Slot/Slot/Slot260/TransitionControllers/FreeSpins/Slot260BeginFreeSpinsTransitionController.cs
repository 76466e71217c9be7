/*
 * Supplies the action for the Scatter-to-FreeSpin transition, registered under the
 * ScatterToFreeSpin transition type. The action clears every sticky icon held by the movement
 * controller before the free spins begin.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using Monosyne.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot260.TransitionControllers.FreeSpins
{
    public class Slot260BeginFreeSpinsTransitionController : TransitionControllerBase
    {
        private readonly Slot260StickyIconsController _slot260StickyIconsController;

        public Slot260BeginFreeSpinsTransitionController(Slot260StickyIconsController slot260StickyIconsController)
        {
            _slot260StickyIconsController = slot260StickyIconsController;
        }

        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // Wraps the synchronous DeleteAllStickyIcons call in an interval action.
            return new FuncIntervalAction(_slot260StickyIconsController.DeleteAllStickyIcons, true);
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            return TransitionIndex.FromType<ScatterToFreeSpin<SpinResponse>>("Scatter", "FreeSpin");
        }
    }
}
