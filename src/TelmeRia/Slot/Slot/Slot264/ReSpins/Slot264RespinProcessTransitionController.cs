/*
 * Runs on the MakeRequest to Stop transition of respins. It first loads the sticky icons as an
 * asynchronous task and then plays the reel stop action from the injected slot action provider, so
 * the sticky icons are loaded before the reels stop.
 */
using TelmeRia.Core.Actions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Slot.Slot264.StickyIcons;
using JetBrains.Annotations;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot264.ReSpins
{
    internal class Slot264RespinProcessTransitionController : TransitionControllerBase
    {
        private readonly ISlotActionProvider _stopActionProvider;

        private readonly ISlot264StickyController _stickyController;
        private readonly IStageHolder _stageHolder;

        public Slot264RespinProcessTransitionController(
            [NotNull] ISlotActionProvider stopActionProvider,
            [NotNull] ISlot264StickyController stickyController,
            [NotNull] IStageHolder stageHolder
        )
        {
            _stopActionProvider = stopActionProvider;
            _stickyController = stickyController;
            _stageHolder = stageHolder;
        }

        [NotNull] internal override AbstractIntervalAction BuildTransitionAction()
        {
            // The load task starts only when the series reaches it. It is tied to the cancellation
            // token of the stage that is current when the transition is built, so cancelling that
            // stage cancels the load.
            var loadStickyIconsAction = new LazyTaskAction(
                token => _stickyController.LoadStickyIcons(),
                _stageHolder.CurrentStage.StageCancellationToken
            );
            
            // Unlike the sticky icon load, the stop action is obtained from the provider
            // immediately, while the transition is being built.
            AbstractIntervalAction stopAction = _stopActionProvider.GetAction();

            return new SeriesAction(
                loadStickyIconsAction,
                stopAction
            );
        }

        [NotNull]
        protected override Core.BaseGame.GenericStateMachine.TransitionIndex GetTransitionIndex()
        {
            return Core.BaseGame.GenericStateMachine.TransitionIndex.FromType<RespinsSlot.Transitions.MakeRequestToStopRespins<SpinResponse>>("MakeRequest", "Stop");
        }
    }
}
