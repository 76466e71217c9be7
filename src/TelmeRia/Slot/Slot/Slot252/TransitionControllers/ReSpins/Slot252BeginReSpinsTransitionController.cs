/*
 * Builds the animation played when entering respins, as one series. First the reels stop and win
 * lines play, then the footer mode is set and the start popup is awaited. After that comes the
 * respin start animation, with the reel switch and sticky setup overlaid, then the counter panel
 * and finally the jackpot win. Whether the switch goes to giant respins, and the respin count
 * shown, are both read from the current response when the action is built.
 */
using TelmeRia.Core.Actions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.RespinsSlot.Transitions;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot245;
using TelmeRia.Slot.Slot.Slot252.RespinAnimation;
using TelmeRia.Slot.Slot.Slot252.SlotSwitcher;
using TelmeRia.Slot.Slot.Slot252.StickyIcons;
using TelmeRia.Slot.SlotCommon.Slot252;
using TelmeRia.Shared.Slot.SlotEventSenders;
using JetBrains.Annotations;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot252.TransitionControllers.ReSpins
{
    internal class Slot252BeginReSpinsTransitionController : TransitionControllerBase
    {
        private readonly Slot252Config _config;
        private readonly ISlot252SlotSwitcherController _switcher;
        private readonly IReSpinsPopupController _eventSender;
        private readonly ISpinStopFooter _spinStopFooter;
        private readonly ISlotActionProvider _stopActionProvider;
        private readonly ISlotActionProvider _winLinesActionProvider;
        private readonly ISlot137RespinCounterPanel _counterPanel;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly ISlot252RespinAnimationController _respinAnimationController;
        private readonly ISlot252StickyController _stickyController;
        private readonly IStageHolder _stageHolder;

        /// <summary>
        /// Compares the current response's GameStage with the configured giant-respin stage. It is
        /// checked once, in BuildTransitionAction.
        /// </summary>
        private bool IsGiantRespins
        {
            get { return _responseProvider.Current.GameStage == _config.Respins.GiantRespinsGameStage; }
        }

        /// <summary>
        /// The win-lines provider is required as the concrete Slot245WinLinesActionProvider but is
        /// stored behind ISlotActionProvider.
        /// </summary>
        public Slot252BeginReSpinsTransitionController([NotNull] Slot252Config config,
            [NotNull] ISlot252SlotSwitcherController switcher,
            [NotNull] IReSpinsPopupController eventSender,
            [NotNull] ISpinStopFooter spinStopFooter,
            [NotNull] ISlotActionProvider stopActionProvider,
            [NotNull] Slot245WinLinesActionProvider winLinesActionProvider,
            [NotNull] ISlot137RespinCounterPanel counterPanel,
            [NotNull] IResponseProvider<SpinResponse> responseProvider,
            [NotNull] ISlot252RespinAnimationController respinAnimationController,
            [NotNull] ISlot252StickyController stickyController,
            [NotNull] IStageHolder stageHolder)
        {
            _config = config;
            _switcher = switcher;
            _eventSender = eventSender;
            _spinStopFooter = spinStopFooter;
            _stopActionProvider = stopActionProvider;
            _winLinesActionProvider = winLinesActionProvider;
            _counterPanel = counterPanel;
            _responseProvider = responseProvider;
            _respinAnimationController = respinAnimationController;
            _stickyController = stickyController;
            _stageHolder = stageHolder;
        }

        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // Only one switch action is built, depending on IsGiantRespins at build time.
            var stopSwitchAction = IsGiantRespins
                ? new FuncIntervalAction(_switcher.SwitchToGiantReSpins, true)
                : new FuncIntervalAction(_switcher.SwitchToReSpins, true);
            var uvActivationAction = new FuncIntervalAction(() => _spinStopFooter.SetFreeSpinMode(false), true);
            var respinStartAnimation = _respinAnimationController.GetRespinsStartAnimation();
            var duration = respinStartAnimation.DurationInMilliseconds;
            var showZone = _respinAnimationController.GetShowZoneAnimation(_config.Respins.RespinFirstUnLockedZoneId);
            var bonusLabelsAction = new ParallelInterval(
                showZone);
            // The switch, zone reveal, initial-reel setup and icon sticking all start together
            // inside stickyAction.
            var setInitialReelsAction = new FuncIntervalAction(_stickyController.SetInitialRespinReels, true);
            var updateImagesAction = new FuncIntervalAction(_stickyController.StickAllIcons, true);
            var stickyAction = new ParallelInterval(
                stopSwitchAction,
                bonusLabelsAction,
                setInitialReelsAction,
                updateImagesAction);
            // stickyAction starts halfway through the start animation, while the animation keeps
            // running in parallel. A 1200 ms animation would start the swap at 600 ms.
            var addAction = new ParallelInterval(
                respinStartAnimation,
                new SequenceInterval(
                    new DelayAction(duration / 2),
                    stickyAction));
            // Passes the factory method itself rather than calling it, so the jackpot animation is
            // not built here.
            var showJackpotWinAction = new OnceFactoredLazyAction(_stickyController.GetShowJackpotWinAnimation);

            // Series order matters. The popup is awaited with the current stage's cancellation
            // token before any respin visuals start, and the counter shows ReSpinCount as read at
            // build time.
            return new SeriesAction(
                _stopActionProvider.GetAction(),
                _winLinesActionProvider.GetAction(),
                uvActivationAction,
                new LazyTaskAction(_eventSender.ShowStartPopupAsync, _stageHolder.CurrentStage.StageCancellationToken),
                addAction,
                _counterPanel.GetShowAction(_responseProvider.Current.ReSpinCount),
                showJackpotWinAction
            );
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            // Keys this controller to the MakeRequestToStopBeginRespins transition, named by
            // "MakeRequest" and "Stop".
            return TransitionIndex.FromType<MakeRequestToStopBeginRespins<SpinResponse>>("MakeRequest", "Stop");
        }
    }
}
