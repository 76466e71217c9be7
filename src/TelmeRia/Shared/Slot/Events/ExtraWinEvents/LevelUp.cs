namespace TelmeRia.Shared.Slot.Events.ExtraWinEvents
{
    /// <summary>
    /// The spin took the player up to Level.
    /// </summary>
    public class LevelUp
    {
        public int Level { get; }

        public LevelUp(int level)
        {
            Level = level;
        }
    }
}
