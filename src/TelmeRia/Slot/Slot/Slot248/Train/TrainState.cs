/*
 * Three train motion states; Steady is 0 and so the default.
 */
namespace TelmeRia.Slot.Slot.Slot248.Train {
    public enum TrainState {
        Steady,
        Accelerating,
        Braking
    }
}
