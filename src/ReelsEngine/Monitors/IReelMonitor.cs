namespace ReelsEngine.Monitors
{
    /// <summary>
    /// Marks an object that watches the state of the reels for the game (Slot262's reel multiplier
    /// monitor is one); the watched state is on each monitor's own interface.
    /// </summary>
    public interface IReelMonitor
    {
    }
}
