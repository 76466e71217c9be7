/*
 * Bonus animation for this slot: reels stop engine by engine along the diagonal strip, and the
 * bonus animation runs with the animation engine shown.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Slot.Slot272.Config.Regular;
using TelmeRia.Slot.Slot.Slot272.AnimEngine;
using TelmeRia.Slot.Actions.Stop;
using Monosyne.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot272.Animations {
    internal class Slot272BonusAnimationComponent : MultiEngineBonusAnimationComponent {
        private readonly ISlot272RegularConfig _regularConfig;
        private readonly ISlot272AnimEngineController _animEngineController;
        public Slot272BonusAnimationComponent(ISlot272RegularConfig regularConfig, ISlot272AnimEngineController animEngineController) {
            _regularConfig = regularConfig;
            _animEngineController = animEngineController;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse r) {
            // Each strip engine index i stops on its own sub view reels with its own game config,
            // and the strip order and SlotEngineStopDelay set the stop sequence.
            return MultiEngineUtils.CreateSlotEngineStripAction(
                _regularConfig.DiagonalEngineStrip,
                _regularConfig.SlotEngineStopDelay,
                i => new SlotStopAction(_reelEngines[i], _responseHolder.SubViewReels[i], MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]), _gameConfigs[i].AnticipationConfig, GetRegularSoundModel(), null)
            );
        }
        protected override AbstractIntervalAction CreateBonusAnimation(SpinResponse r) {
            // The base animation is passed as a factory, so it is built inside the controller's
            // enable/disable series and not when this method returns.
            return _animEngineController.GetEngineLazyAction(() => base.CreateBonusAnimation(r));
        }
    }
}
