/*
 * Builds the chained action that moves the slot from a finished spin into respins.
 * BuildTransitionAction reads the current spin response and the stage's cancellation token once,
 * then returns a SeriesAction whose steps each wait for the one before. The switcher, the random
 * reels provider and the sticky controller work on the same reel engines. The engines must be
 * switched and given their initial respin reels before the sticky icons are loaded and shown.
 * GetTransitionIndex ties the whole sequence to one state-machine transition.
 */
using System.Linq;
using TelmeRia.Core.Actions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.RespinsSlot.Transitions;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot262.StickyIcons.RandomReels;
using TelmeRia.Slot.Slot.Slot264.StickyIcons;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;
using TelmeRia.Shared.Slot.MultiEngine;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot264.ReSpins
{
    /// <summary>
    /// Builds the sequence that enters respins. The steps run in order: stop, win display, popup,
    /// reel reset, icon load and reveal, then the counter.
    /// </summary>
    class Slot264BeginReSpinsTransitionController : TransitionControllerBase
    {
        /// <summary>
        /// Every dependency is set once in the constructor and is read only while
        /// BuildTransitionAction assembles its steps.
        /// </summary>
        private readonly ISlotSwitcherController _switcher;
        private readonly IReSpinsPopupController _reSpinsPopup;
        private readonly ISlotActionProvider _stopActionProvider;
        private readonly ISlotActionProvider _winLinesActionProvider;
        private readonly ISlot137RespinCounterPanel _counterPanel;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IStageHolder _stageHolder;
        private readonly ISlot264StickyController _stickyController;
        private readonly ISpinStopFooter _spinStopFooter;
        private readonly IMultiReelEngine _multiReelEngines;
        private readonly IIconsAnimationController _iconsAnimationController;
        private readonly ISlot262RandomReelsProvider _randomReelProvider;

        /// <summary>
        /// Reads _responseProvider.Current on each access, so the answer follows whichever response
        /// is current at that moment. A non-empty FreeSpins collection counts as active.
        /// </summary>
        private bool IsFreeSpinsActive => _responseProvider.Current.FreeSpins.Count > 0;

        /// <summary>
        /// The win-lines provider must be the concrete Slot264WinLinesActionProvider, but it is
        /// kept in a field typed as the general ISlotActionProvider.
        /// </summary>
        public Slot264BeginReSpinsTransitionController(ISlotSwitcherController switcher,
                                                       IReSpinsPopupController reSpinsPopup,
                                                       ISlotActionProvider stopActionProvider,
                                                       Slot264WinLinesActionProvider winLinesActionProvider,
                                                       ISlot137RespinCounterPanel counterPanel,
                                                       IResponseProvider<SpinResponse> responseProvider,
                                                       IStageHolder stageHolder,
                                                       ISlot264StickyController stickyController,
                                                       ISpinStopFooter spinStopFooter,
                                                       IIconsAnimationController iconsAnimationController,
                                                       IMultiReelEngine multiReelEngines, ISlot262RandomReelsProvider randomReelProvider)
        {
            _switcher = switcher;
            _reSpinsPopup = reSpinsPopup;
            _stopActionProvider = stopActionProvider;
            _winLinesActionProvider = winLinesActionProvider;
            _counterPanel = counterPanel;
            _responseProvider = responseProvider;
            _stageHolder = stageHolder;
            _stickyController = stickyController;
            _randomReelProvider = randomReelProvider;
            _spinStopFooter = spinStopFooter;
            _multiReelEngines = multiReelEngines;
            _iconsAnimationController = iconsAnimationController;
        }

        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // This value, the total win and ReSpinCount are all captured when the series is built,
            // not when its steps run. Both task steps get this token, so they follow the
            // cancellation of the stage that was current at build time.
            var cancellationToken = _stageHolder.CurrentStage.StageCancellationToken;

            // During free spins the accumulated free-spin amount is shown instead of this spin's
            // win.
            var totalWinAmount = IsFreeSpinsActive
                ? (long)_responseProvider.Current.FreeSpinsAmount
                : _responseProvider.Current.WinAmount;

            // The footer leaves free-spin mode after the win lines have played and before the
            // start popup opens.
            var freeSpinModeSwitchAction = new FuncIntervalAction(() => { _spinStopFooter.SetFreeSpinMode(enable: false); });

            // SwitchToReSpins and SetInitialRespinReels are grouped into one step. The series
            // waits for that step to end before the sticky-icon loader starts.
            var resetEnginesAction = new ParallelInterval(
                new FuncIntervalAction(_switcher.SwitchToReSpins),
                new FuncIntervalAction(_randomReelProvider.SetInitialRespinReels));
            
            // Sticky icons are loaded only after the respin layout and initial reels are set,
            // because the loader reads the engines' current placement.
            var lazyLoadObjectsAction = new LazyTaskAction(_ => _stickyController.LoadAllStickyIcons(), cancellationToken);

            // Showing is a separate step after the load task. Icons are made visible only after
            // LoadAllStickyIcons has finished.
            var stickyShowAction = new FuncIntervalAction(() => { _stickyController.ShowAllStickyIcons(); }); 

            // The step order matters. The win is shown before the popup, and animations are
            // stopped before the engines are switched, so no win animation is left running on the
            // respin layout.
            return new SeriesAction(
                _stopActionProvider.GetAction(),
                new OnceFactoredLazyAction(_iconsAnimationController.GetWinAnimation),
                new FuncIntervalAction(() => { _spinStopFooter.SetWin(totalWinAmount); }),
                _winLinesActionProvider.GetAction(),
                freeSpinModeSwitchAction,
                new LazyTaskAction(_reSpinsPopup.ShowStartPopupAsync, cancellationToken),
                new FuncIntervalAction(() => { _multiReelEngines.ReelEngines.Where(i => i.Active).ForEach(i => i.StopAllAnimations()); }),
                resetEnginesAction,
                lazyLoadObjectsAction,
                stickyShowAction,
                _counterPanel.GetShowAction(_responseProvider.Current.ReSpinCount),
                new OnceFactoredLazyAction(() => { return _stickyController.GetStartAnimation(); }));
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            // Registers this controller under the MakeRequestToStopBeginRespins transition type
            // with the names "MakeRequest" and "Stop". A different index would attach this
            // sequence to another transition.
            return TransitionIndex.FromType<MakeRequestToStopBeginRespins<SpinResponse>>("MakeRequest", "Stop");
        }
    }
}
