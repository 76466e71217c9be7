/*
 * Builds the animation for the Stop to EndOfRespins transition. When the current response is a
 * scatter it returns an empty zero-length action, and none of the steps below run. Otherwise one
 * series finishes any running multiplier animation, completes the counter and plays the multiplier
 * animation. Next comes the icon fly animation, which the player may skip, and then the end popup
 * is awaited. After that it restores base reels, unsticks icons, switches to the regular slot,
 * sends a Win message and resets the multiplier. ToSkip, OnSkip and ToDisableSkip share the
 * footer's skip event and the _action field.
 */
using TelmeRia.Core.Actions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.RespinsSlot.Transitions;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot262.ReelMultiplier;
using TelmeRia.Slot.Slot.Slot262.StickyIcons;
using TelmeRia.Slot.Slot.Slot262.StickyIcons.Multiplier;
using TelmeRia.Slot.Slot.Slot262.StickyIcons.RandomReels;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot262.TransitionControllers.ReSpins
{
    internal class Slot262EndReSpinsTransitionController : TransitionControllerBase
    {
        private readonly ISlotSwitcherController _switcher;
        private readonly IReSpinsPopupController _eventSender;
        private readonly ISlot137RespinCounterPanel _counterPanel;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IStageHolder _stageHolder;
        private readonly ISpinStopFooter _spinStopFooter;
        private readonly IEventAggregator _eventAggregator;
        private readonly ISlot262ReelMultiplierController _multiplierController;
        private readonly ISlot262RandomReelsProvider _randomReelsProvider;
        private readonly ISlot262StickyController _stickyController;
        private readonly ISlot262RespinMultiplierAnimator _multiplierAnimator;

        /// <summary>
        /// Holds the fly animation built by the latest BuildTransitionAction so that OnSkip can end
        /// it; set to null once skipped.
        /// </summary>
        private AbstractIntervalAction _action;

        public Slot262EndReSpinsTransitionController(
            ISlotSwitcherController switcher,
            IReSpinsPopupController eventSender,
            ISlot137RespinCounterPanel counterPanel,
            IResponseProvider<SpinResponse> responseProvider,
            IStageHolder stageHolder,
            ISpinStopFooter spinStopFooter,
            IEventAggregator eventAggregator,
            ISlot262ReelMultiplierController multiplierController,
            ISlot262RandomReelsProvider randomReelsProvider,
            ISlot262StickyController stickyController,
            ISlot262RespinMultiplierAnimator multiplierAnimator
        )
        {
            _switcher = switcher;
            _eventSender = eventSender;
            _counterPanel = counterPanel;
            _responseProvider = responseProvider;
            _stageHolder = stageHolder;
            _spinStopFooter = spinStopFooter;
            _eventAggregator = eventAggregator;
            _multiplierController = multiplierController;
            _randomReelsProvider = randomReelsProvider;
            _stickyController = stickyController;
            _multiplierAnimator = multiplierAnimator;
        }

        internal override AbstractIntervalAction BuildTransitionAction()
        {
            if (_responseProvider.Current.IsScatter)
                return new EmptyIntervalAction(0f);

            // The same object goes into the series and stays in this field, so OnSkip ends the
            // very step the series plays.
            _action = new OnceFactoredLazyAction(() => _multiplierAnimator.GetIconFlyAnimation());
            return new SeriesAction(
                _multiplierAnimator.GetForceFinishMultiplierAnimation(),
                _counterPanel.GetCompleteAction(),
                new OnceFactoredLazyAction(() => _multiplierAnimator.GetMultiplierAnimation()),
                new FuncIntervalAction(ToSkip, false),
                _action,
                new LazyTaskAction(_eventSender.ShowEndPopupAsync, _stageHolder.CurrentStage.StageCancellationToken),
                new FuncIntervalAction(ToDisableSkip, false),
                new FuncIntervalAction(_randomReelsProvider.SetRandomBaseReels, false),
                new FuncIntervalAction(_stickyController.UnStickIcons, false),
                new FuncIntervalAction(_switcher.SwitchToRegular, false),
                new FuncIntervalAction(SendWinEvent, false),
                _multiplierController.GetMultiplierResetAnimation());
        }

        private void ToSkip()
        {
            // Subscribes before the footer enters skip mode, so a press right after the switch
            // still reaches OnSkip.
            _spinStopFooter.OnSkipPressed += OnSkip;
            _spinStopFooter.ToSkip();
        }

        private void ToDisableSkip()
        {
            // Skip is turned off and the handler removed right after the end popup, so a later
            // press cannot touch _action.
            _spinStopFooter.DisableSkip();
            _spinStopFooter.ToBusyStop();
            _spinStopFooter.OnSkipPressed -= OnSkip;
            // The footer shows CollapsingWinAmount, the same amount SendWinEvent later sends in
            // the Win message.
            _spinStopFooter.SetWin(_responseProvider.Current.CollapsingWinAmount, 0);
        }

        private void SendWinEvent() => _eventAggregator.SendMessage(new Win(_responseProvider.Current.CollapsingWinAmount, 0d));

        private void OnSkip()
        {
            // The null check covers a press after _action was cleared, and the handler
            // unsubscribes itself, so it runs at most once per ToSkip.
            _action?.End();
            _action = null;
            _spinStopFooter.OnSkipPressed -= OnSkip;
        }

        protected override TransitionIndex GetTransitionIndex() =>
            TransitionIndex.FromType<StopToEndRespins<SpinResponse>>("Stop", "EndOfRespins");
    }
}
