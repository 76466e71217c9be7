/*
 * Handles regular spin stops for Slot231. Initialization finds the "anticipationStart" sound and
 * gives the StopToScatter state a lazy line animation. Each stop runs the landing animators over
 * the Stop state's response, then builds an anticipated series across all engines with one
 * Slot142SlotStopAction for each engine index.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Slot.Slot142.Animations.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot231.ReelAnimationComponents
{
    internal class Slot231RegularSpinAnimationComponent : MultiEngineRegularSpinAnimationComponent
    {
        protected readonly IList<ILandingAnimator> LandingAnimators;
        protected ReelsEngine.V2ToV3Migration.ISoundPlayerWrapper AnticipationSound;

        public Slot231RegularSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            LandingAnimators = landingAnimators;
        }

        public override void Initialize()
        {
            base.Initialize();
            AnticipationSound = MachineEnvironment.SoundsScene
                .FindById<GameComponent>("anticipationStart").ToSoundWrapper();

            // The animation is built lazily, so it uses the Stop state's response current at that
            // time, not the one at initialization.
            GameStateMachine.StopToScatter.SetLazyAnimation(() => CreateLineAnimation(GameStateMachine.Stop.CurrentResponse, GetRegularSoundModel()));
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, LandingAnimators);

            // The factory receives each engine index i and passes that engine's sub view reels,
            // spin config from the slot state, anticipation config and anticipator, with shared
            // landing animators and the anticipation sound.
            return _reelEngines.CreateAnticipationAllEnginesSeriesAction(_gameConfigs, i => new Slot142SlotStopAction(
                i,
                _reelEngines[i],
                _responseHolder.SubViewReels[i],
                _slotState.GetSpinConfig(_gameConfigs[i]),
                _gameConfigs[i].AnticipationConfig,
                GetRegularSoundModel(),
                MachineEnvironment.AnticipatorActivator[i],
                LandingAnimators,
                true,
                AnticipationSound));
        }
    }
}
