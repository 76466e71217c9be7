/*
 * Builds the action for the transition from Stop to EndOfRespins. In one sequence, lights hide,
 * sticky coins pay out into the footer, the jackpot win animation plays, the win is updated,
 * respin finish animations run and the background switches. Cleanup comes last: it hides respin
 * visuals, clears jackpot state, stops animations, unsticks icons and switches the slot to regular
 * mode. The background and the nested animation actions are chosen when the action is built, not
 * when it plays.
 */
using StateId = TelmeRia.Core.BaseGame.GameStateMachineStates;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.RespinsSlot.Transitions;
using TelmeRia.Slot.Slot.Slot253.Footer;
using TelmeRia.Slot.Slot.Slot253.Jackpot;
using TelmeRia.Slot.Slot.Slot253.Respin;
using TelmeRia.Slot.Slot.Slot253.SlotSwitcher;
using TelmeRia.Slot.Slot.Slot253.Sticky;
using Monosyne.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot253.Transitions
{
    public class Slot253EndReSpinsTransitionController : TransitionControllerBase
    {
        private readonly IGemController _gems;
        private readonly ICatsController _cats;
        private readonly Slot253Config _config;
        private readonly ISlotSwitcher _switcher;
        private readonly IFrameController _frames;
        private readonly ISlot253WinUpdater _updater;
        private readonly IRespinPanelController _panel;
        private readonly IBackgroundSwitcher _background;
        private readonly ILastJackpotWonProvider _lastJackpot;
        private readonly IRespinLightsController _anticipator;
        private readonly IStickyIconsController _stickyController;
        private readonly ISlot253RespinController _respinController;
        private readonly Slot253JackpotWinAnimationProvider _winAnimator;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot253EndReSpinsTransitionController(
            ISlotSwitcher switcher,
            IResponseProvider<SpinResponse> responseProvider,
            IStickyIconsController stickyController,
            ISlot253RespinController respinController,
            IRespinPanelController panel,
            IFrameController frames,
            Slot253Config config,
            IGemController gems,
            Slot253JackpotWinAnimationProvider winAnimator,
            ICatsController cats,
            IBackgroundSwitcher background,
            IRespinLightsController anticipator,
            ILastJackpotWonProvider lastJackpot,
            ISlot253WinUpdater updater)
        {
            _gems = gems;
            _cats = cats;
            _panel = panel;
            _config = config;
            _frames = frames;
            _updater = updater;
            _switcher = switcher;
            _background = background;
            _lastJackpot = lastJackpot;
            _winAnimator = winAnimator;
            _anticipator = anticipator;
            _respinController = respinController;
            _responseProvider = responseProvider;
            _stickyController = stickyController;
        }

        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // Example: a current response with any FreeSpins entries picks the free-spin
            // background; an empty list picks the regular one.
            var backgroundAction = _responseProvider.Current.FreeSpins.Count > 0
                ? new FuncIntervalAction(_background.ShowFreeSpinBackground)
                : new FuncIntervalAction(_background.ShowRegularBackground);

            // GetWinAction, GetWinAnimation and GetFinishAnimations are called now, while the
            // sequence is built, so they read the responses present at build time.
            return new SequenceInterval(
                new FuncIntervalAction(_anticipator.HideLights),
                _stickyController.GetWinAction(),
                _winAnimator.GetWinAnimation(),
                new FuncIntervalAction(_updater.UpdateWin),
                _respinController.GetFinishAnimations(),
                backgroundAction,
                new FuncIntervalAction(EndRespinActions));
        }

        /// <summary>
        /// Runs only after every earlier step in the sequence has finished, so the payout visuals
        /// are complete before anything is hidden or reset.
        /// </summary>
        private void EndRespinActions()
        {
            _cats.Hide();
            _frames.Hide();
            _gems.DisableLights();
            _lastJackpot.ClearJackpot();
            _winAnimator.StopAnimations();
            _stickyController.UnstickIcons();
            _switcher.Switch(_config.SwitcherConfig.RegularSlotMode);
            _panel.Hide();
        }

        /// <summary>
        /// Binds this controller to the Stop to EndOfRespins edge through the StopToEndRespins
        /// transition type.
        /// </summary>
        protected override TransitionIndex GetTransitionIndex()
        {
            return TransitionIndex.FromType<StopToEndRespins<SpinResponse>>(StateId.Stop, StateId.EndOfRespins);
        }
    }
}
