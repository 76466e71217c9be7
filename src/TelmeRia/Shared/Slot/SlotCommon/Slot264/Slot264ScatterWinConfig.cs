namespace TelmeRia.Shared.Slot.SlotCommon.Slot264
{
    /// <summary>
    /// The number of scatter icons that wins.
    /// </summary>
    public class Slot264ScatterWinConfig : IScatterWinConfig
    {
        public int MinIconsToWin { get; set; } = 3;
    }
}
