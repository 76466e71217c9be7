/*
 * Puzzle progress feature states, numbered implicitly in declaration order, so inserting or
 * reordering members shifts the values of every later one.
 */
namespace TelmeRia.Shared.Slot.Components.PuzzleFeature
{
    /// <summary>
    /// Undefined is the default value 0.
    /// </summary>
    public enum PuzzleProgressFeatureStatus
    {
        Undefined,
        NotAllowed,
        Deactivated,
        MinCollectible,
        MoreCollectible,
        MaxCollectible,
        LockedActive,
        LockedInactive,
        /// <summary>
        /// None is 8, counting on from Undefined at 0, so an unset status reads as Undefined, not
        /// None.
        /// </summary>
        None,
        Small,
        Medium,
        Big,
        Giant,
        Disconnection,
        Disabled
    }
}
