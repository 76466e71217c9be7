/*
 * Returns the feature display as a single interval action.
 */
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot231.Features {
    public interface ISlot231RandomFeatureProcessor {
        AbstractIntervalAction ShowFeature();
    }
}
