/*
 * Builds the reel-stop sequence for a free spin, bound to the MakeRequest to Stop step of the
 * free-spin transition type. Landing animators first receive the current and previous spin
 * responses; then the builder chains the reel stop sound, per-reel stop actions from the shared
 * single-reel builder using the free-spin config, a wait for the full slot stop, the slot stop
 * sound and its fade.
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

namespace TelmeRia.Slot.Slot.Slot256.Transitions
{
    public class Slot256FreeSpinStopTransitionController : TransitionControllerBase
    {
        private readonly IReelEngine _reelEngine;
        private readonly TelmeRia.Core.BaseGame.Config.IGameConfig _gameConfig;
        private readonly IReelSoundModel _soundModel;
        private readonly IList<ILandingAnimator> _landingAnimators;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly Slot256SingleReelStopActionBuilder _reelStopActionBuilder;

        public Slot256FreeSpinStopTransitionController(IReelEngine reelEngine, TelmeRia.Core.BaseGame.Config.IGameConfig gameConfig, IReelSoundModel soundModel, IList<ILandingAnimator> landingAnimators, IResponseProvider<SpinResponse> responseProvider, Slot256SingleReelStopActionBuilder reelStopActionBuilder)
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
            // Done before the action is built, so the animators already hold this spin's response
            // when the returned action starts.
            BaseLandingAnimator.ProcessResponse(_responseProvider.Current, _responseProvider.Previous, _landingAnimators);
            return new SlotStopActionBuilder(_reelEngine, _soundModel, BuildType.Async)
                    .AddReelStopSound()
                    .AddReelStopAction((rb, index) =>
                    {
                        // FreeSpinConfig is the only difference in reel stops from the regular
                        // controller, which passes RegularSpinConfig.
                        _reelStopActionBuilder.BuildReelStopAction(rb, index, _gameConfig.FreeSpinConfig);
                    }, BuildType.Async)
                    .AddWaitSlotStop()
                    .AddSlotStopSound()
                    .AddFadeSlotStopSound()
                .Build();
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            return TransitionIndex.FromType<MakeRequestToStopFreeSpin<SpinResponse>>("MakeRequest", "Stop");
        }
    }
}
