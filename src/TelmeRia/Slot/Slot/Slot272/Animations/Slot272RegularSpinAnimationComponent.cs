/*
 * Regular-spin animation for this slot: only the diagonal-strip engines count as rotating, and
 * they start in strip order with SlotEngineStartDelay. Line and auto-spin line animations run
 * inside the controller's animation-engine series.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Slot.Slot272.Config.Regular;
using TelmeRia.Slot.Slot.Slot272.AnimEngine;
using TelmeRia.Core.Sounds;
using Monosyne.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot272.Animations {
    internal class Slot272RegularSpinAnimationComponent : MultiEngineRegularSpinAnimationComponent {

        private readonly ISlot272RegularConfig _regularConfig;
        private readonly ISlot272AnimEngineController _animEngineController;

        /// <summary>
        /// Null until Initialize runs, so RotationReelEngines must not be read before then.
        /// </summary>
        private ReadOnlyCollection<ReelEngine> _rotationEngines;
        protected override ReadOnlyCollection<ReelEngine> RotationReelEngines => _rotationEngines;

        public Slot272RegularSpinAnimationComponent(ISlot272RegularConfig regularConfig, ISlot272AnimEngineController animEngineController) {
            _regularConfig = regularConfig;
            _animEngineController = animEngineController;
        }
        public override void Initialize() {
            base.Initialize();
            List<int> stripEngines = _regularConfig.DiagonalEngineStrip.SelectMany(x => x).ToList();
            // Keeps the engines whose position in _reelEngines appears anywhere in the strip, in
            // engine order and without duplicates. For example, a strip of [[2],[0,2]] gives
            // engines 0 and 2. This is the same rule as the controller's GetReelEngines.
            _rotationEngines = new ReadOnlyCollection<ReelEngine>(_reelEngines.Where((v, i) => stripEngines.Contains(i)).ToList());
        }
        protected override AbstractIntervalAction CreateStartSpinAnimation() {
            // The start sound comes from GetRegularSoundModel here, while the free-spin component
            // takes it from its injected sound model.
            return MultiEngineUtils.CreateSlotEngineStripAction(
                _regularConfig.DiagonalEngineStrip,
                _regularConfig.SlotEngineStartDelay,
                (i) => new StartSpinAction(_reelEngines[i],
                    null,
                    _gameConfigs[i].AnticipationConfig, _linesRenderObjects[i], GetRegularSoundModel().GetStartSpinSound(), MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]))
            );
        }
        protected override AbstractIntervalAction CreateLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory) {
            return _animEngineController.GetEngineLazyAction(() => base.CreateLineAnimation(response, soundModelFactory));
        }
        protected override AbstractIntervalAction CreateAutoSpinsLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory) {
            // Auto-spin lines get the same wrapping as manual lines, so both switch to the
            // animation engine only when the response has win lines.
            return _animEngineController.GetEngineLazyAction(() => base.CreateAutoSpinsLineAnimation(response, soundModelFactory));
        }
    }
}
