/*
 * Builds the reel-stop animation for a multi-engine machine when a spin response arrives, choosing
 * for each engine between a respin stop and a free-spin stop. CreateSlotStopAction first lets the
 * shared landing animators process the response, then hands a factory keyed by engine index to
 * MultiEngineUtils, which turns it into one action covering all engines. IsFreeSpins picks the
 * factory. The free-spin stop uses the anticipation sound that Initialize looks up, so Initialize
 * must run before any stop action is built.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Components.AnticipationEngine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Slot.Slot137.Animations.Actions;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Scene;
using Monosyne.Scene.V2;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Sounds;

namespace TelmeRia.Slot.Slot.Slot218
{
    class Slot218MultiEngineRespinFreeSpinAnimationComponent : MultiEngineRespinFreeSpinAnimationComponent, ISlotActionProvider
    {
        /// <summary>
        /// Every stop action built here and ProcessResponse get this same list, so all engines
        /// drive one set of landing animators.
        /// </summary>
        protected readonly IList<ILandingAnimator> LandingAnimators;
        /// <summary>
        /// Stays null until Initialize runs; it is wrapped into each free-spin stop action.
        /// </summary>
        private SoundPlayerSceneObject _anticipationSound;

        public Slot218MultiEngineRespinFreeSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            LandingAnimators = landingAnimators;
        }

        public override void Initialize()
        {
            base.Initialize();
            _anticipationSound = MachineEnvironment.SoundsScene.FindById<SoundPlayerSceneObject>("anticipationStart");
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig1, IReelSoundModel soundModel)
        {
            // The animators are prepared before any engine action that uses them is created.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, LandingAnimators);
            var singleActionFunc = GetSingleEngineActionsFunc(response, soundModel);
            return MultiEngineUtils.CreateActicipationAllEnginesParallelAction(_reelEngines, _gameConfigs, singleActionFunc);
        }

        protected Func<int, AbstractIntervalAction> GetSingleEngineActionsFunc(SpinResponse response, IReelSoundModel soundModel)
        {
            if (!IsFreeSpins(response))
                return CreateRespinsSlotStopAction(soundModel);
            return CreateFreeSpinsSlotStopAction(soundModel);
        }

        protected bool IsFreeSpins(SpinResponse response)
        {
            // The result is true only when one of the two responses has free spins and the
            // previous response had no respins left. For example, current with 2 free spins and
            // previous ReSpinCount 0 gives true, but previous ReSpinCount 1 gives false. A null
            // PreviousResponse also gives false, because the lifted comparison null == 0 is false.
            if (response.FreeSpins.Count > 0 || PreviousResponse.FreeSpins?.Count > 0)
                return PreviousResponse?.ReSpinCount == 0;
            return false;
        }
        private Func<int, AbstractIntervalAction> CreateRespinsSlotStopAction(IReelSoundModel soundModel)
        {
            // Each engine index i gets its own reel engine, sub-view reels, free-spin config,
            // anticipation config and anticipator. The sound model is the one passed to
            // CreateSlotStopAction.
            return i =>
                new Slot137SlotStopAction(
                    i, _reelEngines[i],
                    _responseHolder.SubViewReels[i],
                    _gameConfigs[i].FreeSpinConfig,
                    _gameConfigs[i].AnticipationConfig,
                    soundModel,
                    MachineEnvironment.AnticipatorActivator[i],
                    LandingAnimators,
                    true);
        }

        /// <summary>
        /// It is virtual so a subclass can replace the free-spin stop. The default builds each
        /// engine's action through GetIntervalActions.
        /// </summary>
        protected virtual Func<int, AbstractIntervalAction> CreateFreeSpinsSlotStopAction(IReelSoundModel soundModel)
        {
            return i => GetIntervalActions(i);
        }

        public AbstractIntervalAction GetAction()
        {
            return MakeRequestToStopRespinsAnimation(CurrentResponse, PreviousResponse);
        }

        private AbstractIntervalAction GetIntervalActions(int i)
        {
            // Unlike the respin path, the spin config comes from the current slot state and the
            // sound comes from GetRegularSoundModel rather than the passed model.
            var spinConfig = MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]);

            return new SequentialAnticipatedSlotStopActionWithLandingAnimation(
                i,
                _reelEngines[i],
                _responseHolder.SubViewReels[i],
                spinConfig,
                _gameConfigs[i].AnticipationConfig,
                GetRegularSoundModel(),
                MachineEnvironment.AnticipatorActivator[i],
                LandingAnimators,
                true, _anticipationSound.ToSoundWrapper());
        }
    }
}
