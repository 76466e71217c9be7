/*
 * Builds the action that stops the reels after a regular spin request. Landing animators are first
 * fed the current and previous responses. The stop action then plays the reel stop sound and runs
 * the sticky-icon sync followed by the countdown. After that it handles the reels one after
 * another: a configured delay, an anticipation start, the stop on the response's column, a wait
 * for that reel, and the clearing of anticipations. It finishes by waiting for the whole slot to
 * stop.
 */
using TelmeRia.Core;
using TelmeRia.Core.Actions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.Slot.Anticipation.Config;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotCommon.Slot260;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Components.LandingAnimator;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot260.TransitionControllers
{
    /// <summary>
    /// Stops the reels in a regular spin: sticky icons are synced and counted down first, then each
    /// reel stops in turn with its own anticipation.
    /// </summary>
    internal class Slot260RegularStopTransitionController : TransitionControllerBase
    {
        private readonly IStageHolder _holder;
        private readonly IReelEngine _reelEngine;
        private readonly IReelSoundModel _soundModel;
        private readonly ILandingAnimator[] _landingAnimators;
        /// <summary>
        /// Supplies DeltaTimeBetweenReelAnticipation, the pause placed before each reel's
        /// anticipation starts.
        /// </summary>
        private readonly ISlot260ExplosiveIconsConfig _config;
        private readonly IAnticipationConfig _anticipationConfig;
        /// <summary>
        /// Decides which anticipations start for a reel just before that reel is told to stop.
        /// </summary>
        private readonly IAnticipationProvider _anticipationProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly Slot260StickyIconsController _stickyIconsController;

        public Slot260RegularStopTransitionController(IStageHolder holder, IReelEngine reelEngine,
            IReelSoundModel soundModel, ILandingAnimator[] landingAnimators, ISlot260ExplosiveIconsConfig config,
            IAnticipationConfig anticipationConfig,
            IAnticipationProvider anticipationProvider, IResponseProvider<SpinResponse> responseProvider,
            Slot260StickyIconsController stickyIconsController)
        {
            _holder = holder;
            _config = config;
            _reelEngine = reelEngine;
            _soundModel = soundModel;
            _landingAnimators = landingAnimators;
            _responseProvider = responseProvider;
            _anticipationConfig = anticipationConfig;
            _anticipationProvider = anticipationProvider;
            _stickyIconsController = stickyIconsController;
        }
        
        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // Landing animators are given the current and previous responses before the stop
            // action is built, since the action reads their state.
            BaseLandingAnimator.ProcessResponse<SpinResponse>(
                _responseProvider.Current, _responseProvider.Previous, _landingAnimators);
            // The SequenceInterval starts the countdown only after the sync task completes, and
            // both tasks share the stage token read at build time. Because reels are handled
            // sequentially, the configured delay is paid once per reel: with a delta of 0.2 and
            // five reels, the delays alone add 1.0 to the stop. The anticipation token inside the
            // lambda is read each time the lambda is invoked.
            return new SlotStopActionBuilder(_reelEngine, _soundModel, BuildType.Sequential)
                .AddReelStopSound()
                .AddCustom(new SequenceInterval(
                        new LazyTaskAction(_stickyIconsController.SynchronizationProcessAsync, _holder.CurrentStage.StageCancellationToken),
                        new LazyTaskAction(_stickyIconsController.CountdownProcess, _holder.CurrentStage.StageCancellationToken)))
                .AddReelStopAction((rb, index) => rb
                    .AddDelay(_config.DeltaTimeBetweenReelAnticipation)
                    .AddStartAnticipation(_anticipationProvider, _holder.CurrentStage.StageCancellationToken)
                    .AddReelStop(_responseProvider.Current.ViewReels[index])
                    .AddWaitReelStop()
                    .AddStopAllAnticipations(), BuildType.Sequential)
                .AddWaitSlotStop()
                .Build();
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            // Ties this action to the transition from MakeRequest to Stop declared on
            // MakeRequestToStopRegularSpin, keeping it apart from the free-spin stop.
            return TransitionIndex.FromType<MakeRequestToStopRegularSpin<SpinResponse>>(
                "MakeRequest", "Stop");
        }
    }
}
