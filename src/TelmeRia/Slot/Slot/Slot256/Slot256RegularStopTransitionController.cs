/*
 * Builds the reel-stop sequence for a regular spin, used on the MakeRequest to Stop transition.
 * Before building, it hands the current and previous spin responses to the landing animators; it
 * then chains a reel stop sound, per-reel stop actions delegated to the shared single-reel builder
 * with the regular-spin config, a wait until the whole slot stops, the slot stop sound and its
 * fade.
 */
using System.Collections.Generic;
using Monosyne.Actions.Interval;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Sounds;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;

namespace TelmeRia.Slot.Slot.Slot256
{
    public class Slot256RegularStopTransitionController : TransitionControllerBase
    {
        private readonly IReelEngine _reelEngine;
        private readonly TelmeRia.Core.BaseGame.Config.IGameConfig _gameConfig;
        private readonly IReelSoundModel _soundModel;
        private readonly IList<ILandingAnimator> _landingAnimators;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly Slot256SingleReelStopActionBuilder _reelStopActionBuilder;

        public Slot256RegularStopTransitionController(IReelEngine reelEngine, TelmeRia.Core.BaseGame.Config.IGameConfig gameConfig, IReelSoundModel soundModel, IList<ILandingAnimator> landingAnimators, IResponseProvider<SpinResponse> responseProvider, Slot256SingleReelStopActionBuilder reelStopActionBuilder)
        {
            _reelEngine = reelEngine;
            _gameConfig = gameConfig;
            _soundModel = soundModel;
            _landingAnimators = landingAnimators;
            _responseProvider = responseProvider;
            _reelStopActionBuilder = reelStopActionBuilder;
        }

        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // Runs first, so the animators already hold this spin's response before any reel stop
            // action from this builder plays.
            BaseLandingAnimator.ProcessResponse(_responseProvider.Current, _responseProvider.Previous, _landingAnimators);
            return new SlotStopActionBuilder(_reelEngine, _soundModel, BuildType.Async)
                    .AddReelStopSound()
                    .AddReelStopAction((rb, index) =>
                    {
                        // Each reel's stop is configured from RegularSpinConfig; the free-spin
                        // controller differs only in using FreeSpinConfig and its own transition
                        // type.
                        _reelStopActionBuilder.BuildReelStopAction(rb, index, _gameConfig.RegularSpinConfig);
                    }, BuildType.Async)
                    .AddWaitSlotStop()
                    .AddSlotStopSound()
                    .AddFadeSlotStopSound()
                .Build();
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            return TransitionIndex.FromType<MakeRequestToStopRegularSpin<SpinResponse>>("MakeRequest", "Stop");
        }
    }
}
