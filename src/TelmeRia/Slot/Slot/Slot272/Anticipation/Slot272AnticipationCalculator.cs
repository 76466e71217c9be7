/*
 * Decides whether to anticipate by counting anticipated icons on the diagonal-strip engines placed
 * before AnticipationEngineIndex, and returns at most one result.
 */
using TelmeRia.Shared.Slot.Anticipation;
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot272.Config.Regular;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Anticipation.Calculator;

namespace TelmeRia.Slot.Slot.Slot272.Anticipation {
    public class Slot272AnticipationCalculator : IAnticipatorCalculator {
        private readonly ISlot272RegularConfig _regularConfig;

        public Slot272AnticipationCalculator(ISlot272RegularConfig regularConfig, AnticipationCalculatorConfig anticipationConfig) {
            _regularConfig = regularConfig;
            _anticipationConfig = anticipationConfig;
        }
        private readonly AnticipationCalculatorConfig _anticipationConfig;
        public IList<IReelAnticipationResult> Calculate(IList<int> anticipatedIcons, List<List<int>> viewReels) {
            var result = new List<IReelAnticipationResult>();
            var counter = new AnticipationCounter(_anticipationConfig.IconCountLimit);
            for (int i = 0; i < _regularConfig.DiagonalEngineStrip.Count; i++) {
                for (int j = 0; j < _regularConfig.DiagonalEngineStrip[i].Count; j++) {
                    int reelIdx = _regularConfig.DiagonalEngineStrip[i][j];
                    // Engine indices are shifted by SlotEngineStartIndex to index viewReels. For
                    // example, with a start index of 1, engine 3 reads viewReels entry 2.
                    int slotReelIdx = reelIdx - _regularConfig.SlotEngineStartIndex;
                    // Only engines below AnticipationEngineIndex count, and an index listed twice
                    // in the strip is counted twice.
                    if (reelIdx < _regularConfig.AnticipationEngineIndex) {
                        var iconIdx = viewReels.GetIndex(slotReelIdx);
                        if (anticipatedIcons.Contains(iconIdx.DrawableIndex)) {
                            counter.Increment();
                        }
                    }
                }
            }
            if (counter.IsAnticipationEnabled) {
                // This is a single result at position 0 carrying all the anticipated icons. When
                // the counter does not enable anticipation, the list stays empty.
                result.Add(new ReelAnticipationResult(0, anticipatedIcons, new List<Core.BaseGame.IconIndex>(), null));
            }
            return result;
        }
    }
}
