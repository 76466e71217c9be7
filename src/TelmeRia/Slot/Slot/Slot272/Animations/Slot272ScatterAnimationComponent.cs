/*
 * Scatter animation for this slot: strip engines stop in strip order with SlotEngineStopDelay. The
 * scatter line animation is built lazily inside the controller's enable/disable series.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Slot.Slot272.Config.Regular;
using TelmeRia.Slot.Actions.Stop;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using TelmeRia.Slot.Slot.Slot272.AnimEngine;

namespace TelmeRia.Slot.Slot.Slot272.Animations {
    internal class Slot272ScatterAnimationComponent : MultiEngineScatterAnimationComponent {
        private readonly ISlot272RegularConfig _regularConfig;
        private readonly ISlot272AnimEngineController _animEngineController;
        public Slot272ScatterAnimationComponent(ISlot272RegularConfig regularConfig, ISlot272AnimEngineController animEngineController) {
            _regularConfig = regularConfig;
            _animEngineController = animEngineController;
        }
        protected override AbstractIntervalAction BuildScatterLineAnimation(SpinResponse response) {
            // The factory is handed over uncalled, so base.BuildScatterLineAnimation is not
            // invoked when this method returns.
            return _animEngineController.GetEngineLazyAction(() => base.BuildScatterLineAnimation(response));
        }
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response) {
            // Each engine index from the strip stops on _responseHolder.SubViewReels at that
            // index, using its own game config for spin and anticipation settings.
            return MultiEngineUtils.CreateSlotEngineStripAction(
                _regularConfig.DiagonalEngineStrip,
                _regularConfig.SlotEngineStopDelay,
                i => new SlotStopAction(_reelEngines[i], _responseHolder.SubViewReels[i], MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]), _gameConfigs[i].AnticipationConfig, GetRegularSoundModel(), null)
            );
        }
    }
}
