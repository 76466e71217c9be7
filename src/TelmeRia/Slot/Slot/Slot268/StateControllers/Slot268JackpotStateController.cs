/*
 * State controller for Jackpot. On entry it first clears the drawn win lines, then awaits the
 * progressive jackpot controller's progress update. Both steps run in series, and the update is
 * bound to the current stage's cancellation token.
 */
using TelmeRia.Core.Actions;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Slot.Slot.Slot268.Jackpot.Progressive;
using Monosyne.Actions.Interval;
using Newtonsoft.Json.Linq;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot268.StateControllers
{
    public class Slot268JackpotStateController : StateMachineStateControllerBase
    {
        private readonly IReelsLinesObject _lineRenderer;
        private readonly IStageHolder _stageHolder;
        private readonly ISlot268JackpotProgressiveController _jackpotController;

        protected override string StateName
        {
            get { return "Jackpot"; }
        }

        public Slot268JackpotStateController(IReelsLinesObject lineRenderer,
            IStageHolder stageHolder,
            ISlot268JackpotProgressiveController jackpotController)
        {
            _lineRenderer = lineRenderer;
            _stageHolder = stageHolder;
            _jackpotController = jackpotController;
        }
        internal override AbstractIntervalAction GetStateEnterAction()
        {
            // The token is captured when the action is built. The update is therefore tied to the
            // stage that was current at that moment, not to a later one.
            var currentStageToken = _stageHolder.CurrentStage.StageCancellationToken;

            // Lines are cleared before the update starts. The update task is produced by a lambda
            // from the token, not passed in already running.
            return new Monosyne.Actions.SeriesAction(
                new Monosyne.Actions.FuncIntervalAction(_lineRenderer.DrawableLines.Clear),
                new LazyTaskAction(t => _jackpotController.UpdateProgressAsync(t), currentStageToken)
                );
        }
    }
}
