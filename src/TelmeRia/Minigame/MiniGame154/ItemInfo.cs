namespace TelmeRia.Minigame.MiniGame154
{
    /// <summary>
    /// One picked crystal: its index on the board and the amount it adds to the bar. With no goal to split at,
    /// its whole amount is the first (only) increment the scene counts up.
    /// </summary>
    public class ItemInfo
    {
        public int Id { get; }
        public int LevelAmount { get; }
        public int FirstIteration => LevelAmount;

        public ItemInfo(int id, int levelAmount)
        {
            Id = id;
            LevelAmount = levelAmount;
        }
    }
}
