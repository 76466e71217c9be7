/*
 * Extends a random feature item with an integer feature value.
 */
using TelmeRia.Slot.Components.RandomFeature;

namespace TelmeRia.Slot.Slot.Slot205.Bugs {
    interface IMultiWheelFeatureItem : IRandomFeatureItem {
        int FeatureValue { get; }
    }
}
