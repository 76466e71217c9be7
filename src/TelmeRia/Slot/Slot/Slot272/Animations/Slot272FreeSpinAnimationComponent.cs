/*
 * Free-spin animation for this slot: engines in the diagonal strip start and stop in strip order
 * with configured delays. The free-spin line and scatter animations are shown on the animation
 * engine. Each start and stop action is built per engine index from that engine's game config. The
 * win animations are handed to the controller as factories, so the engine switching brackets them.
 */
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Slot.Slot272.Config.Regular;
using TelmeRia.Slot.Actions.Stop;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using TelmeRia.Slot.Slot.Slot272.AnimEngine;

namespace TelmeRia.Slot.Slot.Slot272.Animations {
    internal class Slot272FreeSpinAnimationComponent : MultiEngineFreeSpinAnimationComponent {
        private readonly ISlot272RegularConfig _regularConfig;
        private readonly ISlot272AnimEngineController _animEngineController;
        private readonly IReelSoundModel _reelSoundModel;
        public Slot272FreeSpinAnimationComponent(ISlot272RegularConfig regularConfig, ISlot272AnimEngineController animEngineController, IReelSoundModel reelSoundModel) {
            _regularConfig = regularConfig;
            _animEngineController = animEngineController;
            _reelSoundModel = reelSoundModel;
        }

        protected override AbstractIntervalAction CreateStartSpinAnimation(ISpinConfig spinConfig) {
            // Every start shares the start sound from the injected IReelSoundModel, and each
            // engine uses the spin config derived from the slot state and its own game config.
            return MultiEngineUtils.CreateSlotEngineStripAction(
                _regularConfig.DiagonalEngineStrip,
                _regularConfig.SlotEngineStartDelay,
                (i) => new StartSpinAction(_reelEngines[i],
                    null,
                    _gameConfigs[i].AnticipationConfig, _linesRenderObjects[i], _reelSoundModel.GetStartSpinSound(), MultiEngineUtils.GetSpinConfig(_slotState,_gameConfigs[i]))
            );
        }
        protected override AbstractIntervalAction BuildFreeSpinLineAction(SpinResponse response, ISpinConfig spinConfig) {
            // If the response current at playback has no win lines, the enable and disable steps
            // do nothing and the base line action runs without switching engines.
            return _animEngineController.GetEngineLazyAction(() => base.BuildFreeSpinLineAction(response, spinConfig));
        }
        protected override AbstractIntervalAction CreateScatterAnimation(SpinResponse response) {
            return _animEngineController.GetEngineLazyAction(() => base.CreateScatterAnimation(response));
        }
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig, IReelSoundModel soundModel) {
            // Stops follow SlotEngineStopDelay along the strip, each engine landing on its own sub
            // view reels with sound from GetRegularSoundModel.
            return MultiEngineUtils.CreateSlotEngineStripAction(
                _regularConfig.DiagonalEngineStrip,
                _regularConfig.SlotEngineStopDelay,
                i => new SlotStopAction(_reelEngines[i], _responseHolder.SubViewReels[i], MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]), _gameConfigs[i].AnticipationConfig, GetRegularSoundModel(), null)
            );
        }
    }
}
