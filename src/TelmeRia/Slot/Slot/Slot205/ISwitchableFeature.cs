/*
 * Reports through one boolean whether the feature is active.
 */
namespace TelmeRia.Slot.Slot.Slot205 {
    public interface ISwitchableFeature {
        bool IsFeatureActive { get; }
    }
}
