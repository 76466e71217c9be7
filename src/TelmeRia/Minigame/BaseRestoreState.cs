namespace TelmeRia.Minigame
{
    /// <summary>
    /// The rounds a restorable minigame goes to (NextRoundMessage's index): a fresh start, the round resumed
    /// with the replayed picks, and the finish. In the order of the siblings' rounds: a start at round 0, a
    /// restore at round 1 (MiniGame144, 213, 257), the finish after them.
    /// </summary>
    public enum BaseRestoreState
    {
        Default,
        Restore,
        Finish
    }
}
