/*
 * Supplies the transition action for moving from BeginRespins to Respins in the game state
 * machine: the index ties this controller to the BeginRespinsToRespins transition between those
 * two states, and the action is a series holding a single lazy task that shows the respins start
 * popup.
 */
using TelmeRia.Core.Actions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.RespinsSlot.Transitions;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot268.TransitionControllers
{
    /// <summary>
    /// Plays the respins start popup while moving from BeginRespins to Respins.
    /// </summary>
    public class Slot268BeginReSpinsTransitionController : TransitionControllerBase
    {
        private readonly IStageHolder _stageHolder;
        private readonly IReSpinsPopupController _reSpinsPopupController;

        public Slot268BeginReSpinsTransitionController(IStageHolder stageHolder,
            IReSpinsPopupController reSpinsPopupController)
        {
            _stageHolder = stageHolder;
            _reSpinsPopupController = reSpinsPopupController;
        }

        /// <summary>
        /// The state names are plain strings, given source first and then target.
        /// </summary>
        protected override TransitionIndex GetTransitionIndex()
        {
            return TransitionIndex.FromType<
                BeginRespinsToRespins<SpinResponse>>("BeginRespins",
                "Respins");
        }

        /// <summary>
        /// CurrentStage is read each time this method is called, so the token comes from the stage
        /// that is active when the transition is built, not the one active at construction.
        /// </summary>
        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // The popup task runs under the current stage's cancellation token, so leaving the
            // stage cancels the wait.
            return new SeriesAction(
                new LazyTaskAction(_reSpinsPopupController.ShowStartPopupAsync, _stageHolder.CurrentStage.StageCancellationToken)
                );
        }
    }
}
