/*
 * Supplies the action played on the BeginFreeSpinToFreeSpin transition from Idle to FreeSpin. It
 * first shows the start-free-spins popup and then switches the scene to free-spin presentation.
 * Both steps run in that order inside one sequence.
 */
using TelmeRia.Core.Actions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot270.Popups;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot270.Transitions
{
    internal class Slot270BookToFreeSpinsTransitionController : TransitionControllerBase
    {
        private readonly ISlotSwitcherController _slotSwitcher;
        private readonly IStageHolder _stageHolder;
        private readonly ISlot270StartFreeSpinsPopupController _freeSpinsPopupController;

        public Slot270BookToFreeSpinsTransitionController(ISlotSwitcherController slotSwitcher, IStageHolder stageHolder, 
            ISlot270StartFreeSpinsPopupController freeSpinsPopupController)
        {
            _slotSwitcher = slotSwitcher;
            _stageHolder = stageHolder;
            _freeSpinsPopupController = freeSpinsPopupController;
        }
        
        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // Wrapped lazily, so the popup is only requested when the sequence reaches this step.
            // It takes the current stage's cancellation token, read when the action is built, and
            // receives 0 as its first argument.
            var showStartPopup = new LazyTaskAction(_ => _freeSpinsPopupController.ShowStartFreeSpinsPopupAsync(0, _), _stageHolder.CurrentStage.StageCancellationToken);
            
            // Runs only after the popup task has finished, so the scene changes only once the
            // popup is done.
            var switchToFreeSpins = new FuncIntervalAction(_slotSwitcher.SwitchToFreeSpins, true);
            
            return new SequenceInterval(showStartPopup, switchToFreeSpins);
        }
        protected override TransitionIndex GetTransitionIndex() => TransitionIndex.FromType<BeginFreeSpinToFreeSpin<SpinResponse>>("Idle", "FreeSpin");
    }
}
