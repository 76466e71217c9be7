/*
 * Ten build type values with explicit integers from 0 to 9.
 */
namespace TelmeRia.Slot.Actions
{
    public enum BuildType
    {
        Standalone = 0,
        Sequential = 1,
        Parallel = 2,
        Series = 3,
        Async = 4,
        Multi = 5,
        Mute = 6,
        RegularReelSpinning = 7,
        Serial = 8,
        Shared = 9
    }
}
