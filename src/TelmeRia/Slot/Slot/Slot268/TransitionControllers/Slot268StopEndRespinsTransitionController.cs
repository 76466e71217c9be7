/*
 * Drives the Stop to EndOfRespins transition that closes a respins round. One series action shows
 * the round's win lines with the FreeSpin line action, clears the drawn lines, and starts the
 * footer's total-win digit animation with the response's CollapsingWinAmount. It then waits
 * DelayBeforeEndReSpinsPopup from the respins config and awaits the respins end popup.
 */
using System.Threading.Tasks;
using TelmeRia.Core.Actions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Footer;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotCommon.Slot268;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.RespinsSlot.Transitions;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot268.TransitionControllers
{
    /// <summary>
    /// Ends respins: shows win lines, clears them, counts up the total win, waits, then shows the
    /// end popup.
    /// </summary>
    public class Slot268StopEndReSpinsTransitionController : TransitionControllerBase
    {
        private readonly IStageHolder _stageHolder;
        private readonly IReelsLinesObject _lineRenderer;
        private readonly WinLineActionFactory _actionFactory;
        private readonly ISlot268ReSpinsConfig _reSpinsConfig; 
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IFooterFreeSpinsTotalWinController _spinsTotalWinController;
        private readonly IReSpinsPopupController _reSpinsPopupController;

        public Slot268StopEndReSpinsTransitionController(
            IStageHolder stageHolder,
            IReelsLinesObject lineRenderer,
            WinLineActionFactory actionFactory,
            ISlot268ReSpinsConfig reSpinsConfig,
            IResponseProvider<SpinResponse> responseProvider,
            IFooterFreeSpinsTotalWinController spinsTotalWinController,
            IReSpinsPopupController reSpinsPopupController)
        {
            _stageHolder = stageHolder;
            _lineRenderer = lineRenderer;
            _actionFactory = actionFactory;
            _reSpinsConfig = reSpinsConfig;
            _responseProvider = responseProvider;
            _spinsTotalWinController = spinsTotalWinController;
            _reSpinsPopupController = reSpinsPopupController;
        }

        /// <summary>
        /// Keys this controller to StopToEndRespins between the Stop and EndOfRespins states; the
        /// target name here is EndOfRespins, not the Respins state used by the other respins
        /// transitions.
        /// </summary>
        protected override TransitionIndex GetTransitionIndex()
        {
            return TransitionIndex.FromType<
                StopToEndRespins<SpinResponse>>("Stop",
                "EndOfRespins");
        }

        /// <summary>
        /// The digit-animation lambda reads Current when its step runs, so CollapsingWinAmount
        /// comes from the response at that moment. Both StageCancellationToken arguments, by
        /// contrast, are read once, when the series is built. The same token reaches Task.Delay and
        /// the end popup, so the delay ends early if that stage's token is cancelled.
        /// </summary>
        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // The steps run in series; the lines are cleared only after the win-line action
            // finishes.
            return new SeriesAction(
                _actionFactory.Create(WinLineActionType.FreeSpin),
                new FuncIntervalAction(_lineRenderer.DrawableLines.Clear),
                new FuncIntervalAction(() => _spinsTotalWinController.StartDigitAnimation(_responseProvider.Current.CollapsingWinAmount)),
                new LazyTaskAction(token => Task.Delay(_reSpinsConfig.DelayBeforeEndReSpinsPopup, token),
                    _stageHolder.CurrentStage.StageCancellationToken),
                new LazyTaskAction(_reSpinsPopupController.ShowEndPopupAsync, _stageHolder.CurrentStage.StageCancellationToken)
            );
        }
    }
}
