/*
 * Free-spin and respin animation component that aims the scatter win animation at the regular
 * engine and builds reel stop actions for every engine. The scatter animation plays in "repeated"
 * mode with that engine's free-spin config, sound model, lines and scatter icon indices. Before
 * the stop actions are built, the landing animators process the response for the Stop state. The
 * stop is then a parallel action across engines, one Slot137SlotStopAction per engine index, all
 * sharing the landing animators and a single anticipation sound.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Slot.Slot137.Animations.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using SpinResponse = TelmeRia.Core.ReelNetAPI.SpinResponse;

namespace TelmeRia.Slot.Slot.Slot199.Components
{
    internal class Slot199FreeSpinsAnimationComponent : MultiEngineRespinFreeSpinAnimationComponent
    {
        /// <summary>
        /// Used together with EngineIndex only to build the sound node id, which formats to
        /// "anticipationSound_0_1".
        /// </summary>
        private const int SlotIndex = 0;
        private const int EngineIndex = 1;

        private readonly IList<ILandingAnimator> _landingAnimators;
        private readonly int _regularEngineIndex;
        /// <summary>
        /// Found in Initialize, which must run before CreateSlotStopAction hands this sound to the
        /// stop actions.
        /// </summary>
        private ISoundPlayerWrapper _anticipationSound;

        /// <summary>
        /// regularEngineIndex defaults to 0 when not given.
        /// </summary>
        public Slot199FreeSpinsAnimationComponent(IList<ILandingAnimator> landingAnimators,
            int regularEngineIndex = 0)
        {
            _landingAnimators = landingAnimators;
            _regularEngineIndex = regularEngineIndex;
        }

        public override void Initialize()
        {
            base.Initialize();
            _anticipationSound = SoundPlayerWrapperBuilder.ToSoundWrapper(
                MachineEnvironment.SoundsScene.FindById<AbstractNode>($"anticipationSound_{SlotIndex}_{EngineIndex}"));
        }

        protected override AbstractIntervalAction CreateScatterAnimation(SpinResponse response)
        {
            return new Slot137ScatterLineAction(_reelEngines[_regularEngineIndex], _responseHolder.SubViewReels[_regularEngineIndex],
                _responseHolder.SubWinLines[_regularEngineIndex],
                _slotParams.MultiLineModels[_regularEngineIndex], _linesRenderObjects[_regularEngineIndex],
                _gameConfigs[_regularEngineIndex].FreeSpinConfig, "repeated", GetRegularSoundModel().GetWinSound(),
                GetRegularSoundModel().GetStartSpinSound(),
                _slotParams.Params[_regularEngineIndex].ScatterIcons.Select(icon => icon.IconIndex));
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, Core.BaseGame.Config.ISpinConfig spinConfig,
            IReelSoundModel soundModel)
        {
            // Landing animators process the Stop state first, before the stop actions that receive
            // them are created.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            // The factory receives each engine index i and pairs that engine's reels, configs and
            // anticipator with the shared sound model.
            return MultiEngineUtils.CreateActicipationAllEnginesParallelAction(_reelEngines, _gameConfigs, i =>
                new Slot137SlotStopAction(i, _reelEngines[i], _responseHolder.SubViewReels[i],
                    _gameConfigs[i].FreeSpinConfig,
                    _gameConfigs[i].AnticipationConfig, soundModel, MachineEnvironment.AnticipatorActivator[i],
                    _landingAnimators, true, _anticipationSound));
        }
    }
}
