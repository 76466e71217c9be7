/*
 * Builds the animation for the MakeRequest to Stop transition that begins the re-spins, as one
 * series whose steps run in order. The reels stop, the win lines play, the regular multiplier
 * animation runs and the start popup is awaited with the stage's cancellation token. Then the
 * frames are removed, the slot switches to the re-spins, the initial re-spin reels are set and all
 * icons are stuck. The counter panel is shown last.
 */
using TelmeRia.Core.Actions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.RespinsSlot.Transitions;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot245;
using TelmeRia.Slot.Slot.Slot262.ReelMultiplier;
using TelmeRia.Slot.Slot.Slot262.StickyIcons;
using TelmeRia.Slot.Slot.Slot262.StickyIcons.Frame;
using TelmeRia.Slot.Slot.Slot262.StickyIcons.RandomReels;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot262.TransitionControllers.ReSpins
{
    internal class Slot262BeginReSpinsTransitionController : TransitionControllerBase
    {
        private readonly ISlotSwitcherController _switcher;
        private readonly IReSpinsPopupController _eventSender;
        private readonly ISlotActionProvider _stopActionProvider;
        /// <summary>
        /// Filled from a Slot245WinLinesActionProvider, the concrete type the constructor asks for.
        /// </summary>
        private readonly ISlotActionProvider _winLinesActionProvider;
        private readonly ISlot137RespinCounterPanel _counterPanel;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IStageHolder _stageHolder;
        private readonly ISlot262RandomReelsProvider _randomReelsProvider;
        private readonly ISlot262StickyController _stickyController;
        private readonly ISlot262ReelMultiplierController _multiplierController;
        private readonly ISlot262FrameController _frameController;

        public Slot262BeginReSpinsTransitionController(
            ISlotSwitcherController switcher,
            IReSpinsPopupController eventSender,
            ISlotActionProvider stopActionProvider,
            Slot245WinLinesActionProvider winLinesActionProvider,
            ISlot137RespinCounterPanel counterPanel,
            IResponseProvider<SpinResponse> responseProvider,
            IStageHolder stageHolder,
            ISlot262RandomReelsProvider randomReelsProvider,
            ISlot262StickyController stickyController,
            ISlot262ReelMultiplierController multiplierController,
            ISlot262FrameController frameController
        )
        {
            _switcher = switcher;
            _eventSender = eventSender;
            _stopActionProvider = stopActionProvider;
            _winLinesActionProvider = winLinesActionProvider;
            _counterPanel = counterPanel;
            _responseProvider = responseProvider;
            _stageHolder = stageHolder;
            _randomReelsProvider = randomReelsProvider;
            _stickyController = stickyController;
            _multiplierController = multiplierController;
            _frameController = frameController;
        }

        /// <summary>
        /// The stage's cancellation token and the response's ReSpinCount are read here, when the
        /// series is built, not when its steps run, so a response or stage that changes afterwards
        /// is not seen by the popup or the counter.
        /// </summary>
        internal override AbstractIntervalAction BuildTransitionAction() => new SeriesAction(
            _stopActionProvider.GetAction(),
            _winLinesActionProvider.GetAction(),
            _multiplierController.GetRegularMultiplierAnimation(),
            new LazyTaskAction(_eventSender.ShowStartPopupAsync, _stageHolder.CurrentStage.StageCancellationToken),
            new FuncIntervalAction(_frameController.RemoveFrames, true),
            new FuncIntervalAction(_switcher.SwitchToReSpins, true),
            new FuncIntervalAction(() => _randomReelsProvider.SetInitialRespinReels(), true),
            new FuncIntervalAction(() => _stickyController.StickAllIcons(), true),
            _counterPanel.GetShowAction(_responseProvider.Current.ReSpinCount));

        protected override TransitionIndex GetTransitionIndex() =>
            TransitionIndex.FromType<MakeRequestToStopBeginRespins<SpinResponse>>("MakeRequest", "Stop");
    }
}
