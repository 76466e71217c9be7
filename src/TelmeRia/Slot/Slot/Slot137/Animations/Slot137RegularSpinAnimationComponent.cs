/*
 * Builds the stop and win-line animations of Slot137 regular spins across several reel engines,
 * together with a separate animation reel engine. The one-argument stop override forwards to the
 * three-argument one with no spin config and the regular sound model, so both paths build the same
 * per-engine Slot137SlotStopAction set, run in parallel. The line animation plays every engine's
 * win lines in parallel, then disables the animation engine. Initialize must run first so the
 * anticipation sound is found.
 */
using System.Collections.Generic;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Slot.Slot137.Animations.Actions;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot137.Animations
{
    /// <summary>
    /// Regular spins of Slot137: every engine stops with anticipation and landing animations, and
    /// the animation engine is switched off after the win lines, as in the free spins.
    /// </summary>
    public class Slot137RegularSpinAnimationComponent : MultiEngineRegularSpinAnimationComponent
    {
        /// <summary>
        /// Injected so the line animation can switch the animation engine off after the lines. Only
        /// DisableAnimEngine is used here.
        /// </summary>
        private readonly ISlot137AnimReelEngine _animReelEngine;
        protected readonly IList<ILandingAnimator> LandingAnimators;
        protected ISoundPlayerWrapper AnticipationSound;

        public Slot137RegularSpinAnimationComponent(ISlot137AnimReelEngine animReelEngine, IList<ILandingAnimator> landingAnimators)
        {
            _animReelEngine = animReelEngine;
            LandingAnimators = landingAnimators;
        }

        public override void Initialize()
        {
            base.Initialize();
            AnticipationSound = MachineEnvironment.SoundsScene.FindById<Monosyne.Scene.V3.AbstractNode>("anticipationStart").ToSoundWrapper();
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // Passing null for the spin config makes each engine fall back to its own config taken
            // from the slot state.
            return CreateSlotStopAction(response, null, GetRegularSoundModel());
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, Core.BaseGame.Config.ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            // Landing animators must get the stop state before the stop actions that use them
            // are built.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, LandingAnimators);
            // A given spinConfig applies to every engine alike. When it is null, engine i reads
            // its config from the slot state with _gameConfigs[i]. View reels, anticipation config
            // and activator are all looked up by the same i.
            return MultiEngineUtils.CreateActicipationAllEnginesParallelAction(_reelEngines, _gameConfigs, i =>
                new Slot137SlotStopAction(i, _reelEngines[i], _responseHolder.SubViewReels[i],
                    spinConfig ?? _slotState.GetSpinConfig(_gameConfigs[i]), _gameConfigs[i].AnticipationConfig, soundModel,
                    MachineEnvironment.AnticipatorActivator[i], LandingAnimators, true, AnticipationSound));
        }

        protected override AbstractIntervalAction CreateLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory)
        {
            // Series order matters: all the parallel line actions finish before DisableAnimEngine
            // runs. Reversing the order would turn the animation engine off while lines still
            // play.
            return new SeriesAction(
                MultiEngineUtils.CreateAllEnginesParallelAction(_reelEngines, i =>
                    new Slot137RegularSpinLineAction(_reelEngines[i], _responseHolder.SubViewReels[i], _responseHolder.SubWinLines[i],
                        _slotParams.MultiLineModels[i], _linesRenderObjects[i], _slotState.GetSpinConfig(_gameConfigs[i]), LineAnimationName,
                        _multiWildsIndexes[i], _multiBonusIndexes[i], _multiScattersIndexes[i], soundModelFactory.GetWinSound())),
                _animReelEngine.DisableAnimEngine);
        }
    }
}
