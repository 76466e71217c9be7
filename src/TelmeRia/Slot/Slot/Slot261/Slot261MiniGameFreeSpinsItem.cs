namespace TelmeRia.Slot.Slot.Slot261
{
    /// <summary>
    /// One free-spins offer of the scatter game, as a "MINI_GAME_FREE_SPINS_FEATURE" value gives it.
    /// </summary>
    public class Slot261MiniGameFreeSpinsItem
    {
        public int FreeSpinsAmount { get; set; }
        public int WildsAmount { get; set; }
    }
}
