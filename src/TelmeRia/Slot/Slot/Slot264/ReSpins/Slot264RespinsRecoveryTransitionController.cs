/*
 * Restores a respin round when the game starts in the RespinsRecovery state. The built action
 * first waits for an async load of every sticky icon. Then, in one parallel step, it switches the
 * slot to respins, shows the loaded icons, sends the respin Start message and shows the counter
 * panel. Both the stage's cancellation token and the respin count are read when the action is
 * built, not when it runs.
 */
using TelmeRia.Core.Actions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot252.Transitions;
using TelmeRia.Slot.Slot.Slot264.StickyIcons;
using JetBrains.Annotations;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common;
using Slots.Common.StagesBase;
using Slots.Common.StagesBase.Extensions;

namespace TelmeRia.Slot.Slot.Slot264.ReSpins
{
    /// <summary>
    /// Resumes an interrupted respin round at game start: loads every sticky icon, then shows the
    /// respin board.
    /// </summary>
    internal class Slot264RespinsRecoveryTransitionController : TransitionControllerBase
    {
        private readonly ISlot264StickyController _stickyController;
        /// <summary>
        /// Used only to get the current stage's cancellation token for the loading step.
        /// </summary>
        private readonly IStageHolder _stageHolder;

        private readonly ISlotSwitcherController _switcher;
        private readonly ISlot137RespinCounterPanel _counterPanel;

        /// <summary>
        /// Supplies the remaining respin count that the counter panel starts from.
        /// </summary>
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        /// <summary>
        /// Used here only to send the respin Start message.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        public Slot264RespinsRecoveryTransitionController(
            [NotNull] ISlotSwitcherController switcher,
            [NotNull] ISlot264StickyController stickyController,
            [NotNull] IResponseProvider<SpinResponse> responseProvider,
            [NotNull] ISlot137RespinCounterPanel counterPanel,
            [NotNull] IEventAggregator eventAggregator,
            [NotNull] IStageHolder stageHolder)
        {
            _switcher = switcher;
            _stickyController = stickyController;
            _stageHolder = stageHolder;

            _counterPanel = counterPanel;
            _responseProvider = responseProvider;
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// Call this only once the recovered response is current, because its ReSpinCount is
        /// captured here for the counter panel's show action.
        /// </summary>
        [NotNull]
        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // All sticky icons have to finish loading before they are shown, so this async step
            // runs first and is cancelled with the stage.
            var prepareIconsAction = new LazyTaskAction(
                token => _stickyController.LoadAllStickyIcons(),
                _stageHolder.CurrentStage.StageCancellationToken
            );

            // The slot switch, showing the sticky icons, the Start event and the counter panel run
            // side by side once loading ends.
            AbstractIntervalAction prepareRespinsAction = new ParallelInterval(
                new FuncIntervalAction(_switcher.SwitchToReSpins, useEndOfFrame: true),
                new FuncIntervalAction(() =>
                {
                    _stickyController.ShowAllStickyIcons();
                }, useEndOfFrame: true),
                new FuncIntervalAction(() => { _eventAggregator.SendMessage<Events.RespinEvents.Start>(); }, useEndOfFrame: true),
                _counterPanel.GetShowAction(_responseProvider.Current.ReSpinCount)
            );

            // The series keeps the parallel group from starting until the load task has ended.
            return new SeriesAction(
                prepareIconsAction,
                prepareRespinsAction
            );
        }

        [NotNull]
        protected override Core.BaseGame.GenericStateMachine.TransitionIndex GetTransitionIndex()
        {
            // Ties this controller to the shared InitGame to RespinsRecovery transition type, with
            // SpinResponse as the response type.
            return Core.BaseGame.GenericStateMachine.TransitionIndex.FromType<Slot252InitToRespinsRecoveryTransition<SpinResponse>>("InitGame", "RespinsRecovery");
        }
    }
}
