/*
 * Restores the re-spins when a restarted game goes straight into the scatter game, on the InitGame
 * to Scatter transition. It switches the slot to the re-spins and sticks all icons. A final step
 * then hides the re-spin counter and announces the recovery. It leaves the footer untouched and
 * reads nothing from the response, unlike the other recovery transitions.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot262.StickyIcons;
using Monosyne.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot262.TransitionControllers.ReSpins
{
    internal class Slot262RespinsRecoveryBeforeScatterTransitionController : TransitionControllerBase
    {
        private readonly IReSpinsRecoveryController _eventSender;
        private readonly ISlotSwitcherController _switcher;
        private readonly ISlot137RespinCounterPanel _counterPanel;
        private readonly ISlot262StickyController _stickyController;

        public Slot262RespinsRecoveryBeforeScatterTransitionController(
            IReSpinsRecoveryController eventSender,
            ISlotSwitcherController switcher,
            ISlot137RespinCounterPanel counterPanel,
            ISlot262StickyController stickyController
        )
        {
            _eventSender = eventSender;
            _switcher = switcher;
            _counterPanel = counterPanel;
            _stickyController = stickyController;
        }

        /// <summary>
        /// Restarted with the scatter game due inside the re-spins: the reels switch to the re-spins
        /// with their icons stuck, the counter is hidden for the scatter game and the recovery is
        /// announced.
        /// </summary>
        internal override AbstractIntervalAction BuildTransitionAction() => new SeriesAction(
            new FuncIntervalAction(_switcher.SwitchToReSpins, true),
            new FuncIntervalAction(_stickyController.StickAllIcons, true),
            new FuncIntervalAction(() =>
            {
                // The counter is hidden rather than updated; the after-scatter recovery sets it
                // again from the current ReSpinCount.
                HideCounterPanel();
                _eventSender.ProcessRecovery();
            }, true));

        /// <summary>
        /// Registered on the general InitToScatter transition type, not on one made for the
        /// re-spins.
        /// </summary>
        protected override TransitionIndex GetTransitionIndex() => TransitionIndex.FromType<InitToScatter<SpinResponse>>("InitGame", "Scatter");

        private void HideCounterPanel() => _counterPanel.Hide();
    }
}
