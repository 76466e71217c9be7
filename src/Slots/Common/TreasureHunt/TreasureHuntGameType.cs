namespace Slots.Common.TreasureHunt
{
    /// <summary>
    /// The kind of treasure hunt game, which picks the tutorial shown.
    /// </summary>
    public enum TreasureHuntGameType
    {
        Boss,
        Trail
    }
}
