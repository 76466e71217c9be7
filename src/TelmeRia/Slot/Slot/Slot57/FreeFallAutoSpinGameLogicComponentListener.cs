using System;
using Monosyne.Actions.Interval;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon.Slot57;

namespace TelmeRia.Slot.Slot.Slot57
{
    /// <summary>
    /// The spin logic of the free fall machines: it puts the free fall action plans on their game state
    /// machine. A spin starts with the symbols falling out of the reels and stops with the new ones
    /// falling in; the spin after a win is the fall of that win (FreeFallGameStateMachine): it starts
    /// nothing, and its stop explodes the symbols of the previous win lines and drops the rest and the
    /// new symbols into the new board (BuildBangAnimation). Win lines play after each stop; auto spins
    /// show them at the free-spin pace and sounds, as CustomAutoSpinsListener's do.
    /// </summary>
    internal class FreeFallAutoSpinGameLogicComponentListener : AutoSpinGameLogicComponentListener
    {
        private FreeFallGameStateMachine _freeFallStateMachine;
        private Slot57FreeFallActionPlanBuilder _freeFallActionPlanBuilder;

        public FreeFallAutoSpinGameLogicComponentListener(FooterComponent footerComponent) : base(footerComponent)
        {
        }

        private IGameConfig GameConfig => _reelsGame.GameConfig;

        private IReelSoundModel RegularSounds => _reelsGame.GameEnvironment.RegularSpinSoundModel;

        private IReelSoundModel FreeSpinSounds => _reelsGame.GameEnvironment.FreeSpinSoundModel;

        public override void Initialize()
        {
            base.Initialize();
            _freeFallStateMachine = (FreeFallGameStateMachine)_gameStateMachine;
            _freeFallActionPlanBuilder = (Slot57FreeFallActionPlanBuilder)_actionPlanBuilder;
            CreateFeatureSpinAnimation();
            CreateRegularSpinAnimation();
        }

        protected override void CreateAutoSpinAnimation()
        {
            CreateSpinAnimation(() => FreeSpinSounds, response =>
                _actionPlanBuilder.BuildAutoSpinsLineAnimation(response.WinLines, response.ViewReels, GameConfig.FreeSpinConfig, FreeSpinSounds));
        }

        protected override void CreateRegularSpinAnimation()
        {
            CreateSpinAnimation(() => RegularSounds, response =>
                _actionPlanBuilder.BuildRegularLineAnimation(response.WinLines, response.ViewReels, GameConfig.RegularSpinConfig, RegularSounds));
        }

        /// <summary>
        /// The sound models are read when a plan is built: the sound components set them after this one starts.
        /// </summary>
        private void CreateSpinAnimation(Func<IReelSoundModel> sounds, Func<SpinResponse, AbstractIntervalAction> lineAnimation)
        {
            _gameStateMachine.IdleToMakeRequest.SetLazyAnimation(() =>
                _actionPlanBuilder.BuildStartSpinPlan(GameConfig.RegularSpinConfig, sounds(), GameConfig.AnticipationConfig));
            SetStopAnimation(_gameStateMachine.MakeRequestToStopRegularSpin, () => GameConfig.RegularSpinConfig, sounds, false);
            _gameStateMachine.RegularSpinToIdle.SetLazyAnimation<SpinResponse>(lineAnimation);
            _freeFallStateMachine.RegularSpinToFall.SetLazyAnimation<SpinResponse>(lineAnimation);
        }

        /// <summary>
        /// Scatter, bonus and free spins: their stops (a fall after a win) and their win lines.
        /// </summary>
        private void CreateFeatureSpinAnimation()
        {
            SetStopAnimation(_gameStateMachine.MakeRequestToStopScatter, () => GameConfig.RegularSpinConfig, () => RegularSounds, false);
            SetStopAnimation(_gameStateMachine.MakeRequestToStopBonus, () => GameConfig.RegularSpinConfig, () => RegularSounds, false);
            SetStopAnimation(_gameStateMachine.MakeRequestToStopBeginFreeSpin, () => GameConfig.RegularSpinConfig, () => RegularSounds, false);
            SetStopAnimation(_gameStateMachine.MakeRequestToStopFreeSpin, () => GameConfig.FreeSpinConfig, () => FreeSpinSounds, true);

            _gameStateMachine.StopToScatter.SetLazyAnimation<SpinResponse>(response => _actionPlanBuilder.BuildScatterLineAnimation(
                response.WinLines, response.ViewReels, GameConfig.RegularSpinConfig, GameConfig.AnticipationConfig, RegularSounds));
            _gameStateMachine.StopToBonus.SetLazyAnimation<SpinResponse>(response => _actionPlanBuilder.BuildBonusLineAnimation(
                response.WinLines, response.ViewReels, GameConfig.RegularSpinConfig, GameConfig.AnticipationConfig, RegularSounds));
            _gameStateMachine.StopToFreeSpin.SetLazyAnimation<SpinResponse>(response => _actionPlanBuilder.BuildFreeSpinsLineAnimation(
                response.WinLines, response.ViewReels, GameConfig.FreeSpinConfig, FreeSpinSounds));

            // A free spin after a winning one is its fall: the symbols stay for the explosion.
            _gameStateMachine.FreeSpinToMakeRequest.SetLazyAnimation(() =>
                FreeFallTransition.IsFollowedByFall(_gameStateMachine.Stop.CurrentResponse)
                    ? new EmptyIntervalAction(0)
                    : _actionPlanBuilder.BuildStartSpinPlan(GameConfig.FreeSpinConfig, FreeSpinSounds, GameConfig.AnticipationConfig));
        }

        private void SetStopAnimation(IResponseTransition<SpinResponse> transition, Func<ISpinConfig> spinConfig, Func<IReelSoundModel> soundModel,
            bool freeSpin)
        {
            transition.SetLazyAnimation<SpinResponse>((current, previous) =>
            {
                var config = spinConfig();
                var sounds = soundModel();
                if (FreeFallTransition.IsFollowedByFall(previous))
                {
                    return _freeFallActionPlanBuilder.BuildBangAnimation(previous.WinLines, current.WinLines, previous.ViewReels,
                        current.ViewReels, config, sounds, current.WinAmount, _gameFeatureManager.TotalFeatureValue);
                }

                return freeSpin
                    ? _actionPlanBuilder.StopFreeSpinBehavior(current.ViewReels, GameConfig.AnticipationConfig, config, sounds)
                    : _actionPlanBuilder.CheckAnticipationsBehavior(current.ViewReels, GameConfig.AnticipationConfig, config, sounds);
            });
        }
    }
}
