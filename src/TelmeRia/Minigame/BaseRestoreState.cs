namespace TelmeRia.Minigame
{
    /// <summary>
    /// The rounds a restorable minigame goes to (NextRoundMessage's index): a fresh start, the round resumed
    /// with the replayed picks, and the finish, numbered in that order: a start at round 0 and a restore at
    /// round 1 as in MiniGame144, 213 and 257; that the finish is round 2 no file confirms.
    /// </summary>
    public enum BaseRestoreState
    {
        Default,
        Restore,
        Finish
    }
}
