namespace TelmeRia.Shared.Slot.Components.PuzzleFeature
{
    /// <summary>
    /// Groups the puzzle feature statuses. The collectible levels are the active ones; the statuses
    /// where the feature collects nothing (not allowed, deactivated, locked while inactive) are the
    /// not active ones. Undefined, before the first status, and LockedActive, a lock that keeps the
    /// level, are neither: going from them to a level is no activation.
    /// </summary>
    public static class PuzzleProgressFeatureStatusExtensions
    {
        public static bool IsActiveState(this PuzzleProgressFeatureStatus status)
        {
            return status == PuzzleProgressFeatureStatus.MinCollectible
                   || status == PuzzleProgressFeatureStatus.MoreCollectible
                   || status == PuzzleProgressFeatureStatus.MaxCollectible;
        }

        public static bool IsNotActiveState(this PuzzleProgressFeatureStatus status)
        {
            return status == PuzzleProgressFeatureStatus.NotAllowed
                   || status == PuzzleProgressFeatureStatus.Deactivated
                   || status == PuzzleProgressFeatureStatus.LockedInactive;
        }
    }
}
