/*
 * Builds the two Slot118ReelSoundModel instances that replace the environment's regular and
 * free-spin sound models, and keeps both on the same game zone. ProcessEnvironment collects
 * anticipator sounds per anticipation icon and wraps the existing models. On entry to
 * SwitchEngine, both models switch to the next zone. The one exception is the entry right after an
 * init or free-spin-recovery transition, which instead switches them to the active zone.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Ext.Utils;
using ReelsEngine.V2ToV3Migration;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot118
{
    internal class Slot118ReelSoundModelComponent : EnvironmentComponent
    {
        protected readonly Slot118Config _customConfig;
        private readonly Slot118GameZoneManager _gameZoneManager;
        protected Slot118ReelSoundModel _freeSpinSoundModel;
        protected Slot118ReelSoundModel _regularSpinSoundModel;
        protected List<Dictionary<int, ISoundPlayerWrapper>> _anticipators;
        private Slot118GameStateMachine<SpinResponse> _stateMachine;
        /// <summary>
        /// Set by the init or recovery transition so the SwitchEngine entry that follows it does
        /// not switch the sound again to the next zone.
        /// </summary>
        private bool _skipSwitchSound;

        public Slot118ReelSoundModelComponent(Slot118Config customConfig, Slot118GameZoneManager gameZoneManager)
        {
            _customConfig = customConfig;
            _gameZoneManager = gameZoneManager;
        }

        protected override Core.BaseGame.GameStateMachine.IGameStateMachine<SpinResponse> GetStateMachineInternal()
            => _stateMachine = MachineEnvironment.GetGameStateMachine<Slot118GameStateMachine<SpinResponse>>();

        public override void Subscribe()
        {
            base.Subscribe();
            _stateMachine.InitToSwitchEngine.Triggered += OnInitToSwitchEngineTriggered;
            _stateMachine.FreeSpinRecoveryToSwitchEngine.Triggered += OnInitToSwitchEngineTriggered;
            _stateMachine.SwitchEngine.Entered += OnSwitchEngineEntered;
        }

        public override void Unsubscribe()
        {
            _stateMachine.InitToSwitchEngine.Triggered -= OnInitToSwitchEngineTriggered;
            _stateMachine.FreeSpinRecoveryToSwitchEngine.Triggered -= OnInitToSwitchEngineTriggered;
            _stateMachine.SwitchEngine.Entered -= OnSwitchEngineEntered;
            base.Unsubscribe();
        }

        public override void ProcessEnvironment()
        {
            _anticipators = new List<Dictionary<int, ISoundPlayerWrapper>>();
            var multiEngineMachineEnvironment = (MultiEngineMachineEnvironment)MachineEnvironment;
            // Only the first engine's config and reel count are used to build anticipators shared
            // by every engine.
            var config = multiEngineMachineEnvironment.MultiGameConfigs.First();
            var reels = multiEngineMachineEnvironment.MultiSlotParams.Params[0].ReelCount;
            var slotScene = MachineEnvironment.SlotScene;
            for (int i = 0; i < config.AnticipationConfig.AnticipationIcons.Length; i++)
            {
                var icon = config.AnticipationConfig.AnticipationIcons[i];
                var anticipatorSounds = new Dictionary<int, ISoundPlayerWrapper>();
                for (var reel = 0; reel < reels; reel++)
                {
                    // Takes the first id of the first mixed group that contains the icon, and
                    // First throws if no group does. The node name uses reel 0 and this id, so
                    // every reel of an icon gets the same sound.
                    var mixedId = _customConfig.MixedAnticipationIcons.First(x => x.Contains(icon)).First();
                    var gameComponent = slotScene.BfSearch($"reel_0_anticipator_{mixedId}");
                    // When the node is missing, that reel gets no entry in the dictionary.
                    if (gameComponent != null)
                    {
                        anticipatorSounds[reel] = gameComponent.FindByType<Monosyne.Scene.V3.SoundPlayerNode>().First()
                            .ToSoundWrapper();
                    }
                }

                _anticipators.Add(anticipatorSounds);
            }

            // Each new model wraps the model it replaces, so zone 0 still falls back to the
            // original sounds.
            MachineEnvironment.RegularSpinSoundModel = _regularSpinSoundModel =
                new Slot118ReelSoundModel(MachineEnvironment.RegularSpinSoundModel, _anticipators,
                    MachineEnvironment.SoundsScene, MachineEnvironment.SlotParams.SceneVersion);
            MachineEnvironment.FreeSpinSoundModel = _freeSpinSoundModel =
                new Slot118ReelSoundModel(MachineEnvironment.FreeSpinSoundModel, _anticipators,
                    MachineEnvironment.SoundsScene, MachineEnvironment.SlotParams.SceneVersion);
        }

        private void OnInitToSwitchEngineTriggered(Monosyne.Events.Event obj)
        {
            var activeGameZone = _gameZoneManager.ActiveGameZone;
            // Both models are switched so that regular and free spins agree on the zone.
            _freeSpinSoundModel.SwitchSound(activeGameZone);
            _regularSpinSoundModel.SwitchSound(activeGameZone);
            _skipSwitchSound = true;
        }

        private void OnSwitchEngineEntered()
        {
            if (_skipSwitchSound)
            {
                _skipSwitchSound = false;
                return;
            }

            var nextGameZone = _gameZoneManager.NextGameZone;
            _freeSpinSoundModel.SwitchSound(nextGameZone);
            _regularSpinSoundModel.SwitchSound(nextGameZone);
        }
    }
}
