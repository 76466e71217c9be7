/*
 * Builds the reel stop sequence played when a regular spin moves from MakeRequest to Stop. It
 * first hands the current and previous spin responses to the landing animators. It then asks
 * SlotStopActionBuilder for a reel stop sound and, for each reel index, steps that start
 * anticipation, add two delays only if that reel has anticipation, stop the reel on the response's
 * view reel, wait for that reel, and stop all anticipations. A final wait for the whole slot
 * closes the sequence.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.Slot.Anticipation.Config;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Components.LandingAnimator;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot268.TransitionControllers
{
    /// <summary>
    /// Builds the reel stop sequence for the MakeRequest to Stop transition of a regular spin.
    /// </summary>
    public class Slot268RegularStopTransitionController : TransitionControllerBase
    {
        private readonly IReelEngine _reelEngine;
        private readonly IResponseProvider<SpinResponse> _responseProvider; 
        private readonly IStageHolder _stageHolder;
        private readonly IReelSoundModel _soundModel;
        private readonly ILandingAnimator[] _landingAnimators;
        private readonly IAnticipationConfig _anticipationConfig;
        private readonly IAnticipationProvider _anticipationProvider;

        public Slot268RegularStopTransitionController(IReelEngine reelEngine,
            IStageHolder stageHolder,
            IReelSoundModel soundModel,
            ILandingAnimator[] landingAnimators,
            IAnticipationConfig anticipationConfig,
            IAnticipationProvider anticipationProvider,
            IResponseProvider<SpinResponse> responseProvider)
        {
            _reelEngine = reelEngine;
            _soundModel = soundModel;
            _landingAnimators = landingAnimators;
            _stageHolder = stageHolder;
            _responseProvider = responseProvider;
            _anticipationConfig = anticipationConfig;
            _anticipationProvider = anticipationProvider;
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            return TransitionIndex.FromType<MakeRequestToStopRegularSpin<SpinResponse>>(
                "MakeRequest", "Stop");
        }

        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // Both responses are read when the action is built, so the provider must already hold
            // this spin's response at that point.
            var response = _responseProvider.Current;
            var previousResponse = _responseProvider.Previous;
            // Landing animators are given both the current and the previous response before the
            // stop actions are built.
            BaseLandingAnimator.ProcessResponse(response, previousResponse, _landingAnimators);
            // The delay conditions are lambdas checked with each reel's index, so for a reel with
            // anticipation both delays apply. For example, an acceleration duration of 0.5 and a
            // duration of 1.5 add 2 before that reel stops, while a reel without anticipation gets
            // neither delay. The stop target reads Current again inside the lambda instead of
            // using the local response.
            var stopActionBuilder = new SlotStopActionBuilder(_reelEngine, _soundModel)
                .AddReelStopSound()
                .AddReelStopAction((rb, index) => rb
                    .AddStartAnticipation(_anticipationProvider, _stageHolder.CurrentStage.StageCancellationToken)
                    .AddDelayIf(_anticipationConfig.AccelerationDuration, () => _anticipationProvider.HasAnticipation(index))
                    .AddDelayIf(_anticipationConfig.Duration, () => _anticipationProvider.HasAnticipation(index))
                    .AddReelStop(_responseProvider.Current.ViewReels[index])
                    .AddWaitReelStop()
                    .AddStopAllAnticipations());

            // Holds the transition until the whole slot has stopped, not only the last reel.
            stopActionBuilder.AddWaitSlotStop();

            return stopActionBuilder.Build();
        }
    }

}
