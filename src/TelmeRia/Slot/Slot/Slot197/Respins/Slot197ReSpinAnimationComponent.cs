/*
 * Drives reel stopping and the respin start animation for this slot on a multi-engine machine.
 * CreateSlotStopAction chooses between a parallel stop on all engines and an anticipated stop in
 * series that carries a random voiceover and the lucky reel node. Run plays the respin line
 * sequence once, on the first respin, then notifies listeners and refreshes an updatable
 * component. Initialize must run first, since it supplies the lucky reel and the action launcher.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Slot.Slot197.Scoops;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using Monosyne.Actions.Interval;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot197.Respins
{
    internal class Slot197ReSpinAnimationComponent : MultiEngineRespinFreeSpinAnimationComponent, IRunnerComponent
    {
        /// <summary>
        ///     Random voice count
        /// </summary>
        private const int RandomVoiceCount = 5;


        private readonly IList<ILandingAnimator>                   _landingAnimators;
        private readonly IActivityReSpinDetector                   _detector;
        private readonly IUpdatableComponent _updatable;
        private          ActionLauncher                            _actionLauncher;
        private          AbstractNode                              _luckyReel;


        public Slot197ReSpinAnimationComponent(IList<ILandingAnimator> landingAnimators, IActivityReSpinDetector detector, IUpdatableComponent updatable)
        {
            _landingAnimators = landingAnimators;
            _detector         = detector;
            _updatable        = updatable;
        }

        public override void Initialize()
        {
            base.Initialize();

            _luckyReel = MachineEnvironment.SlotScene.FindById<AbstractNode>("lucky_reel");

            _actionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse);
        }

        /// <summary>
        /// Returns a zero-length action, so no transition animation plays before respins begin.
        /// </summary>
        protected override AbstractIntervalAction StopToBeginRespinsAnimation(SpinResponse current)
        {
            return new EmptyIntervalAction(0f);
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig, Core.Sounds.IReelSoundModel soundModel)
        {
            // The landing animators receive the response before the stop action is built, on both
            // paths.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);

            // Any view reel holding symbol 14 selects the parallel respin stop; otherwise the
            // regular series stop runs.
            return response.ViewReels.Any(x => x.Contains(14))
                       ? GetRespinSlotStopAction(soundModel)
                       : GetRegularSlotStopAction();
        }

        private AbstractIntervalAction GetRespinSlotStopAction(Core.Sounds.IReelSoundModel soundModel)
        {
            // All engines stop in parallel, each using its own sub view reels and free spin
            // config.
            return _reelEngines.CreateAllEnginesParallelAction(i =>
                new SequentialAnticipatedSlotStopActionWithLandingAnimation(
                    i,
                    _reelEngines[i],
                    _responseHolder.SubViewReels[i],
                    _gameConfigs[i].FreeSpinConfig,
                    _gameConfigs[i].AnticipationConfig,
                    soundModel,
                    MachineEnvironment.AnticipatorActivator[i],
                    _landingAnimators,
                    false));
        }

        private AbstractIntervalAction GetRegularSlotStopAction()
        {
            // Engines stop one after another with anticipation. GetRandomVoiceover is called
            // inside the per-engine factory, so each call to the factory picks its own voiceover.
            return _reelEngines.CreateAnticipationAllEnginesSeriesAction(_gameConfigs, i =>
                new Slot197AnticipatedSlotStopAction(
                    i,
                    _reelEngines[i],
                    _responseHolder.SubViewReels[i],
                    _slotState.GetSpinConfig(_gameConfigs[i]),
                    _gameConfigs[i].AnticipationConfig,
                    GetRegularSoundModel(),
                    MachineEnvironment.AnticipatorActivator[i],
                    _landingAnimators,
                    true,
                    GetRandomVoiceover(),
                    _luckyReel));
        }
        
        private ISoundPlayerWrapper GetRandomVoiceover()
        {
            // Picks the sound node named random_N, where N comes from RandomUtils.Next(0,
            // RandomVoiceCount), and wraps it for playback.
            var randomNum = RandomUtils.Next(0, RandomVoiceCount);
            var randomVoice = MachineEnvironment.SoundsScene.FindById<AbstractNode>($"random_{randomNum}");
            return SoundPlayerWrapperBuilder.ToSoundWrapper(randomVoice);             
        }

        public async void Run(Awaiter<bool> awaiter)
        {
            // Only the first respin plays this sequence; on later runs the method returns at once
            // without holding the awaiter.
            if (_detector.IsFirstReSpin(CurrentResponse, PreviousResponse))
            {
                // AddRef keeps the awaiter pending across the awaits below until Release, so the
                // caller waits for the whole sequence.
                awaiter.AddRef();

                var reSpinAction = BuildReSpinLineAction(CurrentResponse, MachineEnvironment.GameConfig.FreeSpinConfig);
                
                var clearAction  = new ClearLinesAction(MachineEnvironment.LineRenderObject);

                // The respin lines play and the drawn lines are cleared before listeners hear that
                // the scoops animation has finished.
                await _actionLauncher.StartActionAsync(new SequenceInterval(reSpinAction, clearAction));

                MachineEnvironment.EventAggregator.SendMessage<Slot197Events.ScoopsAnimationFinished>();

                await _updatable.UpdateAsync();

                awaiter.Release();
            }
        }

        public override void Dispose()
        {
            // Null-conditional because the launcher exists only after Initialize has run.
            _actionLauncher?.Dispose();
            base.Dispose();
        }
    }
}
