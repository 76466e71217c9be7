/*
 * Builds the action that stops the reels after a free-spin request. First the reel stop sound is
 * added, then the sticky icons are synchronized, and then each reel in turn stops on its column
 * from the current response and has its anticipations cleared. The action ends by waiting for the
 * whole slot to stop.
 */
using TelmeRia.Core;
using TelmeRia.Core.Actions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.Actions;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot260.TransitionControllers.FreeSpins
{
    /// <summary>
    /// Stops reels in free spins: only a sync of sticky icons, with no countdown and no delay or
    /// anticipation start per reel.
    /// </summary>
    public class Slot260FreeSpinsStopTransitionController : TransitionControllerBase
    {
        private readonly IStageHolder _holder;
        private readonly IReelEngine _reelEngine;
        private readonly IReelSoundModel _soundModel;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly Slot260StickyIconsController _stickyIconsController;

        public Slot260FreeSpinsStopTransitionController(IStageHolder holder, IReelEngine reelEngine,
            IReelSoundModel soundModel, IResponseProvider<SpinResponse> responseProvider,
            Slot260StickyIconsController stickyIconsController)
        {
            _holder = holder;
            _reelEngine = reelEngine;
            _soundModel = soundModel;
            _responseProvider = responseProvider;
            _stickyIconsController = stickyIconsController;
        }

        /// <summary>
        /// The sticky-icon sync is handed the cancellation token of the stage that is current when
        /// this method runs, not when the action plays. The per-reel lambda reads ViewReels[index]
        /// from the current response, so that response must hold a view reel for every reel index
        /// the builder passes in.
        /// </summary>
        internal override AbstractIntervalAction BuildTransitionAction()
        {
            return new SlotStopActionBuilder(_reelEngine, _soundModel, BuildType.Sequential)
                .AddReelStopSound()
                .AddCustom(new LazyTaskAction(_stickyIconsController.SynchronizationProcessAsync, _holder.CurrentStage.StageCancellationToken))
                .AddReelStopAction((rb, index) => rb
                    .AddReelStop(_responseProvider.Current.ViewReels[index])
                    .AddWaitReelStop()
                    .AddStopAllAnticipations(), BuildType.Sequential)
                .AddWaitSlotStop()
                .Build();
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            // Ties this action to the transition from MakeRequest to Stop declared on
            // MakeRequestToStopFreeSpin, so it plays only for free-spin stops.
            return TransitionIndex.FromType<MakeRequestToStopFreeSpin<SpinResponse>>("MakeRequest", "Stop");
        }
    }
}
