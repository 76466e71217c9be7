/*
 * Builds the reel stop action for the transition from MakeRequest to Stop in regular spins. The
 * reels stop in sequence. For each reel it starts anticipation, waits the anticipation duration if
 * that reel is anticipated, waits SpinStopDelay times the reel index, stops the reel on the
 * response's view reel and ends all anticipations. After all reels it waits for the slot to stop
 * and fades the stop sound. GetTransitionIndex ties this controller to the
 * MakeRequestToStopRegularSpin transition.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.Slot.Anticipation.Config;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.Actions;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;
using IAnticipationConfig = TelmeRia.Shared.Slot.Anticipation.Config.IAnticipationConfig;

namespace TelmeRia.Slot.Slot.Slot261.Controllers
{
    public class Slot261RegularStopTransitionController : TransitionControllerBase
    {
        private readonly IReelEngine _reelEngine;
        private readonly IReelSoundModel _soundModel;
        private readonly IGameConfig _gameConfig;
        private readonly IAnticipationConfig _anticipationConfig;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IAnticipationProvider _anticipationProvider;
        private readonly IStageHolder _stageHolder;

        public Slot261RegularStopTransitionController(IReelEngine reelEngine, IReelSoundModel soundModel, 
            IGameConfig gameConfig, IAnticipationConfig anticipationConfig, 
            IResponseProvider<SpinResponse> responseProvider, IAnticipationProvider anticipationProvider,
            IStageHolder stageHolder)
        {
            _reelEngine = reelEngine;
            _soundModel = soundModel;
            _gameConfig = gameConfig;
            _anticipationConfig = anticipationConfig;
            _responseProvider = responseProvider;
            _anticipationProvider = anticipationProvider;
            _stageHolder = stageHolder;
        }


        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // The token is taken from the stage that is current when the action is built, and the
            // anticipation steps use it.
            var token = _stageHolder.CurrentStage.StageCancellationToken;

            return new SlotStopActionBuilder(_reelEngine, _soundModel, BuildType.Sequential)
                .AddReelStopSound()
                .AddReelStopAction((rb, index) =>
                {
                    rb
                        .AddStartAnticipation(_anticipationProvider, token)
                        .AddDelayIf(_anticipationConfig.Duration, () => _anticipationProvider.HasAnticipation(index))
                        .AddDelay(_gameConfig.RegularSpinConfig.SpinStopDelay * index)
                        .AddReelStop(_responseProvider.Current.ViewReels[index])
                        .AddStopAllAnticipations();
                }, BuildType.Sequential)
                .AddWaitSlotStop()
                .AddFadeSlotStopSound()
                .Build();
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            // Identifies the transition to control by its type and its source and target state
            // names, "MakeRequest" and "Stop".
            return TransitionIndex.FromType<MakeRequestToStopRegularSpin<SpinResponse>>("MakeRequest","Stop");
        }
    }
}
