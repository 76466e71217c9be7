/*
 * Builds the action for the StickIcons-to-EndOfFreeSpins transition as one series of four steps.
 * First the free-spin-end dynamic icons are processed, then the generic win lines are shown. After
 * that all sticky icons are cleared, and finally the icons from before the free spins are restored
 * without animation.
 */
using TelmeRia.Core;
using TelmeRia.Core.Actions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Actions.Lines;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot260.TransitionControllers.FreeSpins
{
    public class Slot260EndFreeSpinTransitionController : TransitionControllerBase
    {
        private readonly IStageHolder _holder;
        private readonly Slot260StickyIconsController _slot260StickyIconsController;
        private readonly WinLineActionFactory _actionFactory;

        public Slot260EndFreeSpinTransitionController(IStageHolder holder,
            Slot260StickyIconsController slot260StickyIconsController,
            WinLineActionFactory actionFactory)
        {
            _holder = holder;
            _actionFactory = actionFactory;
            _slot260StickyIconsController = slot260StickyIconsController;
        }

        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // The order matters. Clearing has to come before recovery, or the restored base-game
            // icons would be wiped. Win lines come after the dynamic icons are processed.
            return new SeriesAction(
                new LazyTaskAction(_slot260StickyIconsController.OnFreeSpinEndProcess,
                    _holder.CurrentStage.StageCancellationToken),
                _actionFactory.Create(WinLineActionType.Generic),
               new FuncIntervalAction(_slot260StickyIconsController.DeleteAllStickyIcons, false),
                new LazyTaskAction(_slot260StickyIconsController.RecoveryStickyIconsAfterFreeSpins,
                    _holder.CurrentStage.StageCancellationToken));
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            // Registered under the StopToEndFreeSpin transition type, but for the StickIcons state
            // instead of a stop state.
            return TransitionIndex.FromType<StopToEndFreeSpin<TelmeRia.Core.ReelNetAPI.SpinResponse>>("StickIcons", "EndOfFreeSpins");
        }
    }
}
