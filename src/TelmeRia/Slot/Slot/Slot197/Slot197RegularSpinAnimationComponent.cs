/*
 * Builds the reel stop action for regular spins as a series of anticipated stop actions across all
 * reel engines. Each stop action gets its engine's reels, config and anticipator, plus the shared
 * landing animators, a voiceover picked at random and the "lucky_reel" node. Initialize must run
 * before a stop action is created, because that is where the lucky reel node is looked up.
 */
namespace TelmeRia.Slot.Slot.Slot197
{
    using System.Collections.Generic;
    using Actions.Lines;
    using Common.Infra;
    using Components.LandingAnimator;
    using Core;
    using Core.BaseGame;
    using Core.ReelNetAPI;
    using Monosyne.Actions.Interval;
    using Monosyne.Ext.Utils;  
    using Monosyne.Scene.V3;
    using MultiEngine;
    using ReelsEngine.V2ToV3Migration;
    using RegularSpinAnimationComponent = MultiEngine.Actions.Lines.MultiEngineRegularSpinAnimationComponent;

    internal class Slot197RegularSpinAnimationComponent : RegularSpinAnimationComponent
    {
        /// <summary>
        /// Passed as the upper argument to RandomUtils.Next when choosing which sound node named
        /// "random_{i}" to use.
        /// </summary>
        private const int RandomVoiceCount = 5;
        private readonly IList<ILandingAnimator> _landingAnimators;
        private AbstractNode _luckyReel;

        public Slot197RegularSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        public override void Initialize()
        {
            base.Initialize();

            _luckyReel = MachineEnvironment.SlotScene.FindById<AbstractNode>("lucky_reel");
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // Landing animators are given the Stop state before the stop actions that receive them
            // are built.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);

            // The factory takes an engine index i and reads the entry at that same index from the
            // engines, sub-view reels, game configs and anticipator activators.
            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines, _gameConfigs, i =>
                    new Slot197AnticipatedSlotStopAction(
                        i,
                        _reelEngines[i],
                        _responseHolder.SubViewReels[i],
                        _slotState.GetSpinConfig(_gameConfigs[i]),
                        _gameConfigs[i].AnticipationConfig,
                        GetRegularSoundModel(),
                        MachineEnvironment.AnticipatorActivator[i],
                        _landingAnimators,
                        isUseAnticipation: true,
                        GetRandomVoiceover(),
                        _luckyReel));
        }
        
        /// <summary>
        /// This is called inside the factory lambda, so a fresh node is picked each time the lambda
        /// runs rather than once per spin.
        /// </summary>
        private ISoundPlayerWrapper GetRandomVoiceover()
        {
            var i = RandomUtils.Next(0, RandomVoiceCount);
            return MachineEnvironment.SoundsScene
                .FindById<AbstractNode>($"random_{i}").ToSoundWrapper();
        }
    }
}
