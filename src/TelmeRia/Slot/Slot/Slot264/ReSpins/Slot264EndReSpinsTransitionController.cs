/*
 * Builds the action sequence that runs when a respins round ends, on the transition from the Stop
 * state to EndOfRespins. A single SeriesAction plays the steps in order: footer reset, sticky-icon
 * finish animation, counter completion, the respin-end event and jackpot popups, and only then the
 * reel reset and slot switch. Which slot it returns to, and how win and balance are refreshed,
 * depends on whether the current response still carries free spins.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot252.DataProviders.UserData;
using TelmeRia.Slot.Slot.Slot262.StickyIcons.RandomReels;
using TelmeRia.Slot.Slot.Slot264.Jackpot;
using TelmeRia.Slot.Slot.Slot264.StickyIcons;
using JetBrains.Annotations;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot264.ReSpins
{
    internal class Slot264EndReSpinsTransitionController : TransitionControllerBase
    {
        private readonly ISlot137RespinCounterPanel _counterPanel;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly ISlotSwitcherController _switcher;
        private readonly ISpinStopFooter _spinStopFooter;
        private readonly ISlot262RandomReelsProvider _randomReelProvider;
        private readonly ISlot264StickyController _stickyController;
        private readonly IEventAggregator _eventAggregator;
        private readonly ISlot252UserDataProvider _userDataProvider;
        private readonly IJackpotWinPopupController _winPopupController;

        /// <summary>
        /// True while the current spin response lists at least one free spin. It is read while the
        /// sequence is built, so all three mode choices below follow the response that is current
        /// when BuildTransitionAction is called, not when the steps run.
        /// </summary>
        private bool IsFreeSpinsActive => _responseProvider.Current.FreeSpins.Count > 0;

        public Slot264EndReSpinsTransitionController(
            [NotNull] ISlotSwitcherController switcher,
            [NotNull] ISlot137RespinCounterPanel counterPanel,
            [NotNull] IResponseProvider<SpinResponse> responseProvider,
            [NotNull] ISpinStopFooter spinStopFooter,
            [NotNull] ISlot262RandomReelsProvider randomReelProvider,
            [NotNull] IEventAggregator eventAggregator,
            [NotNull] ISlot252UserDataProvider userDataProvider,
            [NotNull] ISlot264StickyController stickyController,
            [NotNull] IJackpotWinPopupController winPopupController)
        {
            _switcher = switcher;
            _counterPanel = counterPanel;
            _responseProvider = responseProvider;
            _spinStopFooter = spinStopFooter;
            _randomReelProvider = randomReelProvider;
            _stickyController = stickyController;
            _eventAggregator = eventAggregator;
            _userDataProvider = userDataProvider;
            _winPopupController = winPopupController;
        }

        [NotNull] internal override AbstractIntervalAction BuildTransitionAction()
        {
            // With free spins pending, control goes back to the free spins slot; otherwise it goes
            // to the regular slot.
            FuncIntervalAction switchSlotAction = IsFreeSpinsActive
                ? new FuncIntervalAction(_switcher.SwitchToFreeSpins, useEndOfFrame: true)
                : new FuncIntervalAction(_switcher.SwitchToRegular, useEndOfFrame: true);

            var winAction = new FuncIntervalAction(() =>
            {
                _spinStopFooter.SetWin(_responseProvider.Current.WinAmount, 0);
            }, useEndOfFrame: true);

            // Outside free spins the footer win is set directly from the response WinAmount.
            // During free spins the UpdateFreeSpinWinFromServer message is sent asynchronously
            // instead.
            FuncIntervalAction winUpdateAction = IsFreeSpinsActive
                ? new FuncIntervalAction(() => { _eventAggregator.SendMessageAsync<SlotCommon.Slot252.Slot252Events.UpdateFreeSpinWinFromServer>(); }, useEndOfFrame: true)
                : winAction;

            // The user balance is refreshed from the user data provider only outside free spins;
            // during free spins this step does not update the balance.
            FuncIntervalAction restoreBalanceAction = IsFreeSpinsActive
                ? new FuncIntervalAction(() => { new EmptyIntervalAction(0f); }, useEndOfFrame: true)
                : new FuncIntervalAction(_userDataProvider.UpdateUserBalance, useEndOfFrame: true);

            // The popup sequence is requested at build time and wrapped in a series, so its popups
            // play one after another at this point of the transition.
            var jackpotPopupAction = new SeriesAction(_winPopupController.GetJackpotPopupSequence());

            // The order matters: respin mode is cleared and the finish and counter animations
            // complete before the End event is sent and the popups show. Random base reels are set
            // before the slot switch, and win and balance are refreshed last.
            return new SeriesAction(
                new FuncIntervalAction(() =>
                {
                    _spinStopFooter.SetReSpinMode(false);
                }, useEndOfFrame: true),
                _stickyController.GetFinishAnimation(),
                _counterPanel.GetCompleteAction(),
                new FuncIntervalAction(() => { _eventAggregator.SendMessage<Events.RespinEvents.End>(); }, useEndOfFrame: true),
                jackpotPopupAction,
                new FuncIntervalAction(_randomReelProvider.SetRandomBaseReels, useEndOfFrame: true),
                switchSlotAction,
                winUpdateAction,
                restoreBalanceAction
            );
        }

        [NotNull]
        protected override Core.BaseGame.GenericStateMachine.TransitionIndex GetTransitionIndex()
        {
            // Binds this controller to the Stop to EndOfRespins transition of the respins state
            // machine.
            return Core.BaseGame.GenericStateMachine.TransitionIndex.FromType<RespinsSlot.Transitions.StopToEndRespins<SpinResponse>>("Stop", "EndOfRespins");
        }
    }
}
