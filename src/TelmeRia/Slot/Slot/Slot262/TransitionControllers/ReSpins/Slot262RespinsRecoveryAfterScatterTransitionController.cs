/*
 * Restores the re-spins view on the Scatter to RespinsRecovery transition, when play comes back
 * from the scatter game. Three instant steps run in order: the slot switches to the re-spins, all
 * icons are stuck, then a single step sets the footer, the counter and the recovery together.
 * Unlike the pre-process transition, the counter gets the full ReSpinCount here, not one less.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot178.Scatter.Transition;
using TelmeRia.Slot.Slot.Slot262.StickyIcons;
using Monosyne.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot262.TransitionControllers.ReSpins
{
    internal class Slot262RespinsRecoveryAfterScatterTransitionController : TransitionControllerBase
    {
        private readonly IReSpinsRecoveryController _eventSender;
        private readonly ISlotSwitcherController _switcher;
        private readonly ISlot137RespinCounterPanel _counterPanel;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly ISpinStopFooter _spinStopFooter;
        private readonly ISlot262StickyController _stickyController;

        public Slot262RespinsRecoveryAfterScatterTransitionController(
            IReSpinsRecoveryController eventSender,
            ISlotSwitcherController switcher,
            ISlot137RespinCounterPanel counterPanel,
            IResponseProvider<SpinResponse> responseProvider,
            ISpinStopFooter spinStopFooter,
            ISlot262StickyController stickyController
        )
        {
            _eventSender = eventSender;
            _switcher = switcher;
            _counterPanel = counterPanel;
            _responseProvider = responseProvider;
            _spinStopFooter = spinStopFooter;
            _stickyController = stickyController;
        }

        /// <summary>
        /// Back from the scatter game: the reels switch to the re-spins with their icons stuck; the
        /// footer is busy, the counter shows the re-spins left and the recovery is announced.
        /// </summary>
        internal override AbstractIntervalAction BuildTransitionAction() => new SeriesAction(
            new FuncIntervalAction(_switcher.SwitchToReSpins, true),
            new FuncIntervalAction(_stickyController.StickAllIcons, true),
            new FuncIntervalAction(() =>
            {
                _spinStopFooter.ToBusySpin();
                // ReSpinCount is read when this step runs, from the response current at that
                // moment.
                _counterPanel.ManualUpdate(_responseProvider.Current.ReSpinCount);
                // Announced last, after the footer and counter already show the re-spin state.
                _eventSender.ProcessRecovery();
            }, true));

        /// <summary>
        /// Built on the shared Slot178 scatter-to-recovery transition type, keyed by the Scatter
        /// and RespinsRecovery states.
        /// </summary>
        protected override TransitionIndex GetTransitionIndex() =>
            TransitionIndex.FromType<Slot178ScatterToRespinsRecovery<SpinResponse>>("Scatter", "RespinsRecovery");
    }
}
