/*
 * Ties the sticky scatter overlays to the game state machine's scatter state. Entering the state
 * shows the overlays unless the free-spins retrigger condition is satisfied. Leaving it restores
 * the reel icons and hides the overlays. Restoring runs on every exit, including retrigger cases
 * where nothing was shown.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot285.Sticky
{
    public class Slot285StickyIconComponent : SlotComponent
    {
        private readonly ICondition _isFreeSpinsReTrigger;
        private readonly IGameStateMachine<SpinResponse> _stateMachine;
        private readonly Slot285StickyIconsController _stickyIconsController;

        /// <summary>
        /// Fetched from the state machine on every access, so Subscribe and Unsubscribe must get
        /// the same scatter state for the handlers to be removed.
        /// </summary>
        private ResponseState<SpinResponse> Scatter => _stateMachine.GetScatter();

        public Slot285StickyIconComponent(IGameStateMachine<SpinResponse> stateMachine,
                                          Slot285StickyIconsController stickyIconsController,
                                          IConditionProvider conditionProvider)
        {
            _stateMachine = stateMachine;
            _stickyIconsController = stickyIconsController;
            _isFreeSpinsReTrigger = conditionProvider.GetCondition<ICondition>("IsFreeSpinsReTrigger");
        }

        public override void Subscribe()
        {
            base.Subscribe();
            Scatter.ParamedEntering += ScatterOnParamedEntering;
            Scatter.Exited += ScatterOnExited;
        }

        public override void Unsubscribe()
        {
            Scatter.ParamedEntering -= ScatterOnParamedEntering;
            Scatter.Exited -= ScatterOnExited;
            base.Unsubscribe();
        }

        private void ScatterOnExited()
        {
            _stickyIconsController.RestoreIcons();
        }

        private void ScatterOnParamedEntering(SpinResponse current, SpinResponse previous)
        {
            if (!_isFreeSpinsReTrigger.IsSatisfied())
            {
                // The task from ShowStickyIcons is not awaited, so the handler returns as soon as
                // the work has started.
                _stickyIconsController.ShowStickyIcons();
            }
        }
    }
}
