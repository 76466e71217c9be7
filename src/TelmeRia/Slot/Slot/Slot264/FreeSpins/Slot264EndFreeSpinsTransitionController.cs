/*
 * Builds the action played when free spins end, run in place of the standard Stop to
 * EndOfFreeSpins transition. The steps run in series. The footer and balance steps are lambdas, so
 * they read the current spin response and user data only when they are reached, after the win
 * lines finish. Slot264FooterEventSenderComponent skips the win message on the last free spin, so
 * the footer step here is what shows the free spins total.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using Monosyne.Actions.Interval;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot252.DataProviders.UserData;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Footer;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using Monosyne.Actions;

namespace TelmeRia.Slot.Slot.Slot264.FreeSpins
{
    internal class Slot264EndFreeSpinsTransitionController : TransitionControllerBase
    {
        private readonly ISlotSwitcherController _switcher;
        private readonly ISlot252UserDataProvider _userDataProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly ISlotActionProvider _winLinesActionProvider;
        private readonly ISpinStopFooter _spinStopFooter;
        /// <summary>
        /// This asks for the concrete Slot264WinLinesActionProvider rather than
        /// ISlotActionProvider, so that type must be registered for this controller to be built.
        /// </summary>
        public Slot264EndFreeSpinsTransitionController(ISlotSwitcherController switcher,
            ISlot252UserDataProvider userDataProvider,
            IResponseProvider<SpinResponse> responseProvider,
            Slot264WinLinesActionProvider winLinesActionProvider,
            ISpinStopFooter spinStopFooter)
        {
            _switcher = switcher;
            _userDataProvider = userDataProvider;
            _responseProvider = responseProvider;
            _winLinesActionProvider = winLinesActionProvider;
            _spinStopFooter = spinStopFooter;
        }
        /// <summary>
        /// Win lines play before the switch to regular reels; the footer then shows the free spins
        /// total and the balance is refreshed last.
        /// </summary>
        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // GetAction is called once, when the transition is built, not when the series starts
            // playing.
            return new SeriesAction(
                _winLinesActionProvider.GetAction(),
                new FuncIntervalAction(_switcher.SwitchToRegular, true),
                new FuncIntervalAction(() => { _spinStopFooter.SetWin((long)_responseProvider.Current.FreeSpinsAmount, 0); }, true),
                new FuncIntervalAction(() => { _userDataProvider.UpdateUserBalance(); }, true));

        }
        protected override TransitionIndex GetTransitionIndex()
        {
            // Takes the place of the standard Stop to EndOfFreeSpins transition.
            return TransitionIndex.FromType<StopToEndFreeSpin<SpinResponse>>(
                from: "Stop",
                to: "EndOfFreeSpins");
        }
    }
}
