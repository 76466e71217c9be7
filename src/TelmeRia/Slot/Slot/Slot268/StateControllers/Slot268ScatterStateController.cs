/*
 * State controller for Scatter. Entering the state waits a configured delay and then runs the
 * scatter game, both as one series under the current stage's cancellation token. Cancelling that
 * token can stop either step; Task.Delay throws TaskCanceledException when its token is cancelled.
 */
using System.Threading.Tasks;
using TelmeRia.Core.Actions;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.Slot268;
using TelmeRia.Slot.Slot.Slot268.ScatterGame;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot268.StateControllers
{
    public class Slot268ScatterStateController : StateMachineStateControllerBase
    {
        private readonly IStageHolder _stageHolder;
        /// <summary>
        /// Supplies only the delay applied before the game starts.
        /// </summary>
        private readonly Slot268ScatterGameConfig _scatterGameConfig; 
        private readonly Slot268ScatterGameController _scatterGameController;

        protected override string StateName
        {
            get { return "Scatter"; }
        }

        public Slot268ScatterStateController(
            IStageHolder stageHolder,
            Slot268ScatterGameConfig scatterGameConfig,
            Slot268ScatterGameController scatterGameController)
        {
            _stageHolder = stageHolder;
            _scatterGameConfig = scatterGameConfig;
            _scatterGameController = scatterGameController;
        }

        internal override AbstractIntervalAction GetStateEnterAction()
        {
            // The token is read when the action is built, so both steps follow the stage that was
            // current at that time.
            var currentStageToken = _stageHolder.CurrentStage.StageCancellationToken;

            // The game starts only after the delay completes. PlayAsync then drives the popup, the
            // scatter request and the free-spin setup.
            return new SeriesAction(
                new LazyTaskAction(token => Task.Delay(_scatterGameConfig.DelayBeforeScatterGame, token), currentStageToken),
                new LazyTaskAction(token => _scatterGameController.PlayAsync(token), currentStageToken)
                );
        }
    }
}
