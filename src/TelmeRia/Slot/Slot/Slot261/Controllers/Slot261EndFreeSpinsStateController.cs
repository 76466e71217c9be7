/*
 * When the state machine enters "EndOfFreeSpins", this clears every drawn win line and then
 * refreshes the progress meters, in that order, as one series action. The refresh awaits the
 * facade's async update under the current stage's cancellation token, which is read when the
 * action is built.
 */
using TelmeRia.Core.Actions;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Slot.Slot.Slot261.Progress;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot261.Controllers
{
    public class Slot261EndFreeSpinsStateController : StateMachineStateControllerBase
    {
        private readonly IReelsLinesObject _lineRenderer;
        private readonly Slot261ProgressFacade _progressFacade;
        private readonly IStageHolder _stageHolder;

        /// <summary>
        /// Must match the state name that Slot261FreeSpinsProgressComponent looks up, since that
        /// component hooks this state's exit.
        /// </summary>
        protected override string StateName => "EndOfFreeSpins";

        public Slot261EndFreeSpinsStateController(IReelsLinesObject lineRenderer, 
            Slot261ProgressFacade progressFacade,
            IStageHolder stageHolder)
        {
            _lineRenderer = lineRenderer;
            _progressFacade = progressFacade;
            _stageHolder = stageHolder;
        }

        internal override AbstractIntervalAction GetStateEnterAction()
        {
            return new SeriesAction(
                new FuncIntervalAction(_lineRenderer.DrawableLines.Clear, true),
                new LazyTaskAction(_ => _progressFacade.UpdateStateAsync(), _stageHolder.CurrentStage.StageCancellationToken));
        }
    }
}
