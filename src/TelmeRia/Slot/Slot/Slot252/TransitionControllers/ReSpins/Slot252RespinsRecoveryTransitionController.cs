/*
 * Rebuilds respin play after the game starts up inside a respin round, on the InitGame to
 * RespinsRecovery transition. It picks giant or normal respin reels from the response's game stage
 * and runs that switch alongside the first unlocked zone animation. Then, in a single step, it
 * updates the footer, the counter panel, the recovery controller and the respin win display.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Components;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.RespinsSlot;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot252.RespinAnimation;
using TelmeRia.Slot.Slot.Slot252.SlotSwitcher;
using TelmeRia.Slot.Slot.Slot252.Transitions;
using TelmeRia.Slot.SlotCommon.Slot252;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common;
using System.Diagnostics.CodeAnalysis;
using static TelmeRia.Slot.SlotCommon.Slot252.Slot252Events;

namespace TelmeRia.Slot.Slot.Slot252.TransitionControllers.ReSpins
{
    [ExcludeFromCodeCoverage]
    internal class Slot252RespinsRecoveryTransitionController : TransitionControllerBase
    {
        private readonly Slot252Config _config;
        private readonly ISpinStopFooter _spinStopFooter;
        private readonly IEventAggregator _eventAggregator;
        private readonly IReSpinsRecoveryController _eventSender;
        private readonly ISlot252SlotSwitcherController _switcher;
        private readonly ISlot137RespinCounterPanel _counterPanel;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly ISlot252RespinAnimationController _respinAnimationController;

        /// <summary>
        /// Giant respins are recognised only when the current response's game stage matches the
        /// configured giant stage; any other stage gets normal respins.
        /// </summary>
        private bool IsGiantRespins => _responseProvider.Current.GameStage == _config.Respins.GiantRespinsGameStage;

        public Slot252RespinsRecoveryTransitionController(
            Slot252Config config,
            ISpinStopFooter spinStopFooter,
            IEventAggregator eventAggregator,
            IReSpinsRecoveryController eventSender,
            ISlot252SlotSwitcherController switcher,
            ISlot137RespinCounterPanel counterPanel,
            IResponseProvider<SpinResponse> responseProvider,
            ISlot252RespinAnimationController respinAnimationController)
        {
            _config = config;
            _spinStopFooter = spinStopFooter;
            _eventAggregator = eventAggregator;
            _eventSender = eventSender;
            _switcher = switcher;
            _counterPanel = counterPanel;
            _responseProvider = responseProvider;
            _respinAnimationController = respinAnimationController;
        }

        /// <summary>
        /// Restores the round the way it began: the reels switch to the (giant) respins with the
        /// first unlocked zone shown, the footer is busy, the counter shows the spins left, and the
        /// recovery and the respin win are announced.
        /// </summary>
        internal override AbstractIntervalAction BuildTransitionAction()
        {
            var switchAction = IsGiantRespins
                ? new FuncIntervalAction(_switcher.SwitchToGiantReSpins, true)
                : new FuncIntervalAction(_switcher.SwitchToReSpins, true);
            return new SeriesAction(
                new ParallelInterval(
                    switchAction,
                    _respinAnimationController.GetShowZoneAnimation(_config.Respins.RespinFirstUnLockedZoneId)),
                new FuncIntervalAction(() =>
                {
                    SetFooterToBusySpin();
                    UpdateCounterPanel();
                    _eventSender.ProcessRecovery();
                    SendUpdateRespinWin();
                }, true));
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            return TransitionIndex.FromType<Slot252InitToRespinsRecoveryTransition<SpinResponse>>("InitGame", "RespinsRecovery");
        }

        private void SetFooterToBusySpin()
        {
            _spinStopFooter.ToBusySpin();
        }

        private void SendUpdateRespinWin()
        {
            _eventAggregator.SendMessageAsync<UpdateRespinWinFromServer>();
        }

        private void UpdateCounterPanel()
        {
            // The panel is set to one less than the response's respin count, so a count of 3 shows
            // 2 and a count of 1 shows 0. The retrigger controller, by contrast, uses the count
            // unchanged.
            _counterPanel.ManualUpdate(_responseProvider.Current.ReSpinCount - 1);
        }
    }
}
