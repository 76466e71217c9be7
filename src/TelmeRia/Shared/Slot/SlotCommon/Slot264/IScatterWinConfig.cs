/*
 * Config giving the minimum number of icons needed for a scatter win.
 */
namespace TelmeRia.Shared.Slot.SlotCommon.Slot264
{
    public interface IScatterWinConfig
    {
        int MinIconsToWin { get; }
    }
}
