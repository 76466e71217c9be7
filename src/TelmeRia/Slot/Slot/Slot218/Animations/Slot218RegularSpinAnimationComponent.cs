/*
 * Builds the regular-spin stop animation for every reel engine, giving each engine's stop action
 * the landing animators and an anticipation sound. The per-engine actions are combined through
 * MultiEngineUtils. Initialize looks up the sound and registers a line animation for the
 * stop-to-scatter state. GetAction hands the same stop action to callers through
 * ISlotActionProvider.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Actions.Interval;
using Monosyne.Actions.Interval.ABCD;
using Monosyne.Scene.V2;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core.ReelNetAPI.Model;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;

namespace TelmeRia.Slot.Slot.Slot218.Animations
{
    internal class Slot218RegularSpinAnimationComponent : MultiEngineRegularSpinAnimationComponent, ISlotActionProvider
    {
        private readonly IList<ILandingAnimator> _landingAnimators;
        private SoundPlayerSceneObject _anticipationSound;
        
        public Slot218RegularSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        public override void Initialize()
        {
            base.Initialize();
            // Initialize must run first: CreateSlotStopAction wraps this field for every engine's
            // action.
            _anticipationSound = MachineEnvironment.SoundsScene.FindById<SoundPlayerSceneObject>("anticipationStart");
            // The lambda reads GameStateMachine.Stop.CurrentResponse only when it is invoked, not
            // when Initialize runs.
            GameStateMachine.StopToScatter.SetLazyAnimation(() =>
                CreateLineAnimation(GameStateMachine.Stop.CurrentResponse, GetRegularSoundModel()));
        }
        
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // The landing animators receive the stop state's response before any per-engine action
            // that uses them is built.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            // Builds the stop action for engine i. It reads the config, subview reels and
            // anticipator at index i, so _reelEngines, _gameConfigs, SubViewReels and
            // AnticipatorActivator must line up by index.
            System.Func<int, AbstractIntervalAction> actionCreator = i =>
            {
                ISpinConfig spinConfig = MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]);
                return new SequentialAnticipatedSlotStopActionWithLandingAnimation(i, _reelEngines[i],
                    _responseHolder.SubViewReels[i], spinConfig,  _gameConfigs[i].AnticipationConfig,
                    GetRegularSoundModel(), MachineEnvironment.AnticipatorActivator[i], _landingAnimators, true,
                    SoundPlayerWrapperBuilder.ToSoundWrapper(_anticipationSound));
            };
            return MultiEngineUtils.CreateActicipationAllEnginesParallelAction(_reelEngines, _gameConfigs, actionCreator);
        }

        public AbstractIntervalAction GetAction()
        {
            return CreateSlotStopAction(CurrentResponse);
        }
    }
}
